/*
 * Sets up the ad libraries and shows a banner and an interstitial. After a six-second countdown it
 * loads the scene index held in the static level2load, which other scenes set before loading scene
 * 0.
 */
using UnityEngine;
using Heyzap;
using admob;
using UnityEngine.Advertisements;
using StartApp;

public class LoadingScreen : MonoBehaviour {

	public static int level2load=1;

	private float timer=6f;
	
	
	// Use this for initialization
	void Start () {
		// Time.timeScale persists across scene loads, and other scenes leave it at 0, which would
		// freeze the countdown.
		Time.timeScale=1f;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

		Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID","YOUR_ADMOB_INTERSTITIAL_ID");
		Admob.Instance().loadInterstitial();

		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		
		HZInterstitialAd.Fetch();
		HZVideoAd.Fetch();

		StartAppWrapper.init();
		StartAppWrapper.loadAd();

		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_RIGHT,0);
		Admob.Instance().showInterstitial();



	}
	
	
	// Update is called once per frame
	void Update () {
	
		if(timer>=0){timer-=Time.deltaTime;}


		if(timer<=0){
		
			Application.LoadLevel(level2load);
		
		}

	}
}
