/*
 * Counts down from ten seconds each frame, raises the Admob interstitial flag once, and then shows
 * a StartApp ad whenever failedtoload has been set.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
using UnityEngine.Advertisements;
using StartApp;

public class LoadingHandler : MonoBehaviour {
	void LoadLevel()
	{
		Application.LoadLevel(1);
	}

    private float timeLeft = 10.0f;
    private int adcount = 0;
    public static bool failedtoload = false;

    void Update()
    {
        timeLeft -= Time.deltaTime;
        // The cast truncates, so 5.9 seconds left already counts as 5; adcount limits this to a
        // single request.
        if ((int)timeLeft <= 5 && adcount < 1)
        {
            Admob.showInterstitial = true;
            adcount++;
        }
        if ((int)timeLeft <= 4 && failedtoload)
        {
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd();
            failedtoload = false;            
        }
    }  
}
