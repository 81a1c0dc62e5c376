/*
 * When another script sets nextLevel, this component hides the banner ad, reports the level name
 * and loads that level. On each scene load it shows one of two screens, switching between them.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour {
	public static string nextLevel = null;
	public GameObject tela1 = null;
	public GameObject tela2 = null;
	private static bool toShow = false;

	// Use this for initialization
	void Start () {
		// toShow is static, so it keeps its value across loads. The first load shows tela2, the
		// next shows tela1, and so on.
		toShow = !toShow;
		tela1.SetActiveRecursively(!toShow);
		tela2.SetActiveRecursively(toShow);
	}
	
	// Update is called once per frame
	void Update () {
		if (nextLevel != null)
		{
			TapjoyManager.GetInstance().HideBannerAd();
			SendStatistics.send(nextLevel);
	        Application.LoadLevel(nextLevel);
		}
	}
}
