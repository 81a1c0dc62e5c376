// Stand-in for the game's Android side, reached through the JNI bridge stand-in: only the members that
// TapjoyManager calls. The ad service is not rebuilt: each request is answered at once as received.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AndroidPlugin
{
	public static class Classes
	{
		private static readonly Dictionary<string, Type> porNome = new Dictionary<string, Type>
		{
			{ "com.galbelor.plugins.Invoker", typeof(Invoker) },
			{ "com.galbelor.htr.HTRActivity", typeof(HTRActivity) },
			{ "com.tapjoy.TapjoyLog", typeof(TapjoyLog) },
		};

		public static Type Por(string className)
		{
			return porNome[className];
		}
	}

	public class Invoker
	{
		private static readonly Invoker invoker = new Invoker();
		private readonly TapjoyConnectHandler handler = new TapjoyConnectHandler();

		public static Invoker getInvoker() { return invoker; }
		public TapjoyConnectHandler getTapjoyConnectHandler() { return handler; }
	}

	public class HTRActivity
	{
		public static float GetScreenDensity() { return 1f; }
	}

	public class TapjoyLog
	{
		public static void enableLogging(bool enable) { Debug.Log("TapjoyLog: logging " + enable); }
	}

	public class TapjoyConnectHandler
	{
		private readonly HashSet<string> recebidos = new HashSet<string>();
		private int pontos;

		private static void Registra(string pedido) { Debug.Log("Tapjoy: " + pedido); }

		private void Recebe(string dado, string pedido)
		{
			Registra(pedido);
			recebidos.Add(dado);
		}

		public void spendTapPoints(int amount) { pontos -= amount; Recebe("SpendTapPoints", "spendTapPoints " + amount); }
		public void awardTapPoints(int amount) { pontos += amount; Recebe("AwardTapPoints", "awardTapPoints " + amount); }
		public void getTapPoints() { Recebe("GetTapPoints", "getTapPoints"); }
		public void getDisplayAd() { Recebe("DisplayAd", "getDisplayAd"); }
		public void getFeaturedApp() { Recebe("FeaturedApp", "getFeaturedApp"); }
		public int getTapPointsTotal() { return pontos; }

		public bool didReceiveFeaturedAppData() { return recebidos.Contains("FeaturedApp"); }
		public bool didReceiveDisplayAdData() { return recebidos.Contains("DisplayAd"); }
		public bool didReceiveGetTapPointsData() { return recebidos.Contains("GetTapPoints"); }
		public bool didReceiveSpendTapPointsData() { return recebidos.Contains("SpendTapPoints"); }
		public bool didReceiveAwardTapPointsData() { return recebidos.Contains("AwardTapPoints"); }
		public bool didFailedFeaturedAppData() { return false; }
		public bool didFailedDisplayAdData() { return false; }
		public bool didFailedGetTapPointsData() { return false; }
		public bool didFailedSpendTapPointsData() { return false; }
		public bool didFailedAwardTapPointsData() { return false; }

		public void showOffers() { Registra("showOffers"); }
		public void showBannerAd() { Registra("showBannerAd"); }
		public void hideBannerAd() { Registra("hideBannerAd"); }
		public void removeBannerAd() { Registra("removeBannerAd"); }
		public void showFeaturedAppFullScreenAd() { Registra("showFeaturedAppFullScreenAd"); }
		public void setBannerAdPosition(int x, int y) { Registra("setBannerAdPosition " + x + " " + y); }
		public void setBannerAdDesiredSize(int width) { Registra("setBannerAdDesiredSize " + width); }
		public void setBannerAdDesiredSize(int width, int height) { Registra("setBannerAdDesiredSize " + width + " " + height); }
		public void setFeaturedAppDisplayCount(int count) { Registra("setFeaturedAppDisplayCount " + count); }
		public void actionComplete(string actionID) { Registra("actionComplete " + actionID); }
		public string getTapjoyVersion() { return "stand-in 1.0"; }
	}
}
