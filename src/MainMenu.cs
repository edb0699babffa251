/*
 * Runs the main menu: Start starts an ad SDK, forces sound on and slides the buttons in with
 * staggered tweens. Public handlers pause or resume audio and store matching flags, load scenes,
 * share text through an Android chooser, and on quit show an ad before sliding in the confirm
 * panel.
 */
using UnityEngine;
using System.Collections;
using Heyzap;
using UnityEngine.Advertisements;
using StartApp;

public class MainMenu : MonoBehaviour 
{
	public RectTransform BtnPlay, BtnQuit, BtnRate, BtnMore, BtnONSound, BtnOffSound, BtnShare;
	public RectTransform QuitPannel, RateBarPannel; 
	public GameObject SoundOn, SoundOff,sphere,MainMenuPannel;
	string subject="Real Football Euro Star",body=string.Empty;
	void Start () 
	{	
	    HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		
		// Sound always starts on at launch, even when audio was paused before a reload; stored values
		// are overwritten, not read.
		AudioListener.pause = false;
		PlayerPrefs.SetInt("SoundOn", 1);
		PlayerPrefs.SetInt("SoundOff", 0);
		
		SoundOn.SetActive(true);
		SoundOff.SetActive(false);
		
		//tweening
		StartCoroutine(TweenCall("XAxis", BtnPlay, 850, 0.8f, 0.0f));
		StartCoroutine(TweenCall("XAxis", BtnQuit, 850, 0.8f, 1.5f));
		StartCoroutine(TweenCall("XAxis", BtnShare, 850, 0.8f, 0.8f));
		
		StartCoroutine(TweenCall("XAxis", BtnMore, 200, 0.8f, 2.5f));
		StartCoroutine(TweenCall("XAxis", BtnRate, 200, 0.8f, 3.0f));
		StartCoroutine(TweenCall("XAxis", BtnONSound, 200, 0.8f, 3.0f));
		StartCoroutine(TweenCall("XAxis", BtnOffSound, 200, 0.8f, 3.0f));
		// Throws if sphere has no Sphere component.
		sphere.GetComponent<Sphere>().pressiPhonePassButton=true;
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Any XorY other than "XAxis" or "YAxis" does nothing; tweenValue is added to the current
	/// anchored position, and the move lasts 0.6 s.
	/// </summary>
	IEnumerator TweenCall(string XorY, RectTransform obj, float tweenValue, float tweenDelayTime, float waitDelayCoroutine)
	{
		yield return new WaitForSeconds(waitDelayCoroutine);
		if (XorY.Equals("XAxis"))
		{
			LeanTween.moveX(obj, obj.anchoredPosition3D.x + tweenValue, 0.6f).setEase(LeanTweenType.easeSpring).setDelay(tweenDelayTime);
		}
		
		else if (XorY.Equals("YAxis"))
		{
			LeanTween.moveY(obj, obj.anchoredPosition3D.y + tweenValue, 0.6f).setEase(LeanTweenType.easeSpring).setDelay(tweenDelayTime);
		}
	}

	/// <summary>
	/// Despite its name, this pauses all audio and swaps the toggle objects; soundoff mirrors it.
	/// </summary>
	public void soundon()
	{
		AudioListener.pause = true;
		PlayerPrefs.SetInt("SoundOn", 0);
		PlayerPrefs.SetInt("SoundOff", 1);

		SoundOn.SetActive(false);
		SoundOff.SetActive(true);		
	}
	
	public void soundoff()
	{
		AudioListener.pause = false;
		PlayerPrefs.SetInt("SoundOn", 1);
		PlayerPrefs.SetInt("SoundOff", 0);

		SoundOn.SetActive(true);
		SoundOff.SetActive(false);		
	}
	
    public void play()
    {
        Application.LoadLevel("T_Selection");
    } 	 
	
	public void rateus()
	{
		// The offset is relative, so each call moves the panel another 563 units down.
		StartCoroutine(TweenCall("YAxis", RateBarPannel, -563, 0, 0));
	}
	
	public void MainMenuGame()
	{
		// Reloading reruns Start, which turns sound back on.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void more()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
		
	public void no()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public void shareGame()
	{
			StartCoroutine (ShareAndroidText ());
	}

	public void Quit()
	{
		// The quit panel slides in whether or not an interstitial was ready.
		if (HZInterstitialAd.IsAvailable ()) {
						HZInterstitialAd.Show ();	
				} else {
						Admob.showInterstitial = true;
				}

		MainMenuPannel.SetActive (false);
		StartCoroutine(TweenCall("YAxis", QuitPannel, -563, 0, 0));
	}
	
	public void Yes()
	{

		Application.Quit();
	}
	
 IEnumerator ShareAndroidText()
{
    yield return new WaitForEndOfFrame();

    // Needs the Android player; the intent carries the subject and an empty body.
    AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
	AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
	intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
	intentObject.Call<AndroidJavaObject>("setType", "text/plain");
	intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
	intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
	AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
	AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
	currentActivity.Call("startActivity", jChooser);
	
}
	
}
