/*
 * Starts three ad SDKs when the scene starts and exposes one public method per network to show an
 * interstitial; the Admob method only sets a static flag.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.Advertisements;
using StartApp;


public class DemoADs : MonoBehaviour {
	void Start () 
	{
		// ADDS
		//////HEYZAP
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

		////// UNITY
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");			

		/////STARTAPP 
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
	}
	public void Heyzap()
	{
		HZInterstitialAd.Show();		
	}   	
	public void Unity()
	{
		Advertisement.Show();
	}
	
	public void AdmobInterstitial()
	{
		Admob.showInterstitial = true;
	}
	public void Startapp()
	{
		StartAppWrapper.showAd();
		// Loads the next ad right after showing one, so a later call has one ready.
		StartAppWrapper.loadAd();
	}   
}
