/*
 * Drives MenuStore and TapjoyManager through their static state. Loja resets the billing list, the
 * billing status and the coins before building a store. Pago marks a product as paid and runs one
 * frame. Tapjoy clears the singleton so that the platform set just before it takes effect. Each
 * test sets Application.platform itself because that value stays set between tests.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LojaTests
{
	private const string BASIC = "com.galbelor.htr.basic_coins_pack";

	private static MenuStore Loja()
	{
		// Billing and coins are static and outlive each test, so each store starts from 1000 coins
		// with nothing pending.
		BillingFacadeObject.purchasedList.Clear();
		BillingFacadeObject.status = BillingFacadeObject.Estado.IDLE;
		MainScript.setGrana(1000);
		// These two child names are the panel names that the assertions read back from
		// CurrentPanel.
		GameObject g = Exemplo.Objeto("store", null);
		Exemplo.Objeto("STORE", g);
		Exemplo.Objeto("EARNED COINS", g);
		MenuStore s = g.AddComponent<MenuStore>();
		s.panelManager = g.AddComponent<UIPanelManager>();
		s.earnedMessage = g.AddComponent<SpriteText>();
		// This is lock 0, which the trackset1 purchase hides.
		s.locks = new[] { Exemplo.Objeto("lock", null) };
		Exemplo.Inicia(s);
		return s;
	}

	// The store's answer for a paid purchase: only a test reports one.
	private static string Pago(MenuStore s, string produto)
	{
		// Starting on STORE means any EARNED COINS panel seen afterwards comes from this purchase.
		s.panelManager.BringIn("STORE");
		BillingFacadeObject.purchasedList.Add(produto);
		BillingFacadeObject.status = BillingFacadeObject.Estado.SUCESSO;
		return Ajuda.Saida(() => Exemplo.Quadro(s));
	}

	[Fact]
	public void StoreSendsThePurchaseToBillingWhichLeavesItUnpaid()
	{
		Application.platform = RuntimePlatform.Android;
		MenuStore s = Loja();
		// Pack 1 is the basic pack, whose id the TryBuy statistic carries.
		Assert.Contains("Statistics: TryBuy_" + BASIC, Ajuda.Saida(() => Assert.True(s.BuyCoinPack(1))));
		// Nothing gets paid on Android here, so the next frame shows the error panel, keeps the
		// 1000 coins and sets billing back to IDLE.
		Exemplo.Quadro(s);
		Assert.Equal("EARNED COINS", s.panelManager.CurrentPanel.name);
		Assert.Equal("AN ERROR OCCURED WHILE\nPROCESSING YOUR PURCHASE.", s.earnedMessage.Text);
		Assert.Equal(1000u, MainScript.getGrana());
		Assert.Equal(BillingFacadeObject.Estado.IDLE, BillingFacadeObject.status);

		// Off Android the purchase call still returns true, but the frame leaves the store on
		// STORE and the coins unchanged.
		Application.platform = RuntimePlatform.LinuxPlayer;
		s.panelManager.BringIn("STORE");
		Assert.True(s.BuyCoinPack(1));
		Exemplo.Quadro(s);
		Assert.Equal("STORE", s.panelManager.CurrentPanel.name);
		Assert.Equal(1000u, MainScript.getGrana());
	}

	[Fact]
	public void StoreGrantsWhatBillingReportsAsPaid()
	{
		MenuStore s = Loja();
		Assert.Contains("Statistics: " + BASIC, Pago(s, BASIC));
		// The 1000 starting coins plus the pack's 30000 give 31000, which is also written to
		// PlayerPrefs.
		Assert.Equal(31000u, MainScript.getGrana());
		Assert.Equal(31000, PlayerPrefs.GetInt("grana"));
		Assert.Equal("CONGRATULATIONS! YOU\nEARNED 30000 COINS!", s.earnedMessage.Text);
		// A granted product leaves the pending list.
		Assert.Empty(BillingFacadeObject.purchasedList);
		Assert.Equal("EARNED COINS", s.panelManager.CurrentPanel.name);

		// A track set grants no coins: it hides lock 0 and unlocks extra set 1, at index 0 in
		// memory and under editorExtraSet1 in PlayerPrefs.
		Pago(s, "com.galbelor.htr.trackset1");
		Assert.False(s.locks[0].active);
		Assert.True(TrackEditor.extraSetUnlocked[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("editorExtraSet1"));
		Assert.Equal("CONGRATULATIONS! THE\nTRACK PIECE SET 1\nIS AVAILABLE IN EDITOR!", s.earnedMessage.Text);

		// An id the store does not know grants nothing and shows the invalid-item error.
		Pago(s, "com.other.game.pack");
		Assert.Equal("AN ERROR OCCURED WHILE\nPROCESSING YOUR PURCHASE.\nINVALID ITEM.", s.earnedMessage.Text);
		Assert.Equal(31000u, MainScript.getGrana());
	}

	// TapjoyManager keeps the platform of its first GetInstance.
	private static TapjoyManager Tapjoy(RuntimePlatform plataforma)
	{
		Application.platform = plataforma;
		// Clearing this private static field makes the next GetInstance build a new manager.
		typeof(TapjoyManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return TapjoyManager.GetInstance();
	}

	[Fact]
	public void AdsAndPointsGoThroughTheAndroidPlugin()
	{
		TapjoyManager t = Tapjoy(RuntimePlatform.Android);
		Assert.True(t.RequestAwardTapPoints(100));
		Assert.True(t.DidResponseReceived(TapjoyManager.kRequestAwardPoints));
		Assert.Equal(100, t.GetTotalTapPoints());
		// Awarding 100 and then spending 30 leaves 70 points.
		Assert.True(t.RequestSpendTapPoints(30));
		Assert.True(t.DidResponseReceived(TapjoyManager.kRequestSpendPoints));
		Assert.Equal(70, t.GetTotalTapPoints());
		Assert.False(t.DidRequestFailed(TapjoyManager.kRequestSpendPoints));

		// A banner is refused until a display ad has been requested and answered.
		Assert.False(t.ShowBannerAd(0, 0, 320));
		Assert.True(t.RequestDisplayAd());
		Assert.True(t.DidResponseReceived(TapjoyManager.kRequestDisplayAd));
		string log = Ajuda.Saida(() => Assert.True(t.ShowBannerAd(0, 10, 320)));
		Assert.Contains("setBannerAdPosition 0 10", log);
		Assert.Contains("setBannerAdDesiredSize 320", log);

		LoadingManager.nextLevel = "Menu";
		// Loading the menu hides the banner through the plugin.
		Assert.Contains("Tapjoy: hideBannerAd", Ajuda.Saida(() => Exemplo.Quadro(Exemplo.MontaLoading())));

		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(t.RequestGetTapPoints());
		Assert.False(t.ShowOffers());
		// Both settings are static, so they are put back for the tests that follow.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	[Fact]
	public void AdsAndPointsAreRefusedWhenNotOnAndroid()
	{
		TapjoyManager t = Tapjoy(RuntimePlatform.LinuxPlayer);
		Assert.False(t.RequestAwardTapPoints(100));
		Assert.False(t.RequestDisplayAd());
		Assert.False(t.ShowBannerAd(0, 0, 320));
		Assert.False(t.ShowOffers());
		// Off Android a refused award also counts as a failed request, and the loading screen logs
		// nothing about Tapjoy.
		Assert.True(t.DidRequestFailed(TapjoyManager.kRequestAwardPoints));
		Assert.Equal("", t.GetTapjoyVersion());
		LoadingManager.nextLevel = "Menu";
		Assert.DoesNotContain("Tapjoy", Ajuda.Saida(() => Exemplo.Quadro(Exemplo.MontaLoading())));
	}
}
