// What each script does, run through the example's scene and commands, then the rules it rests on.
// The scripts keep static state, so the tests run one at a time from a clean scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    /// <summary>
    /// The script of the latest Load; Do hands every command to it, so Do works only after Load.
    /// </summary>
    MonoBehaviour script;

    /// <summary>
    /// Host.Reset clears the scene, effects, prefs, tweens, coroutines and stub ad flags but not
    /// the scripts' static fields, so the three that the tests set are cleared here too. Build runs
    /// no frame, so no Start has run when the commands begin.
    /// </summary>
    T Load<T>(params string[] commands) where T : MonoBehaviour
    {
        Host.Reset();
        ScorerTimeHUD.Game_Paused = false;
        ScorerTimeHUD.failedtoShow = false;
        LoadingHandler.failedtoload = false;
        script = Scene.Build(typeof(T).Name);
        Do(commands);
        return (T)script;
    }

    /// <summary>
    /// Same path as a typed line, but without Program's catch, so a failing command fails the test.
    /// </summary>
    void Do(params string[] commands)
    {
        foreach (var command in commands)
            Scene.Do(script, command);
    }

    /// <summary>
    /// Counts exact matches only, so a Show line with its ": no ad ready" suffix does not count.
    /// </summary>
    static int Count(string effect) => Host.Effects.Count(e => e == effect);
    /// <summary>
    /// Build names objects after the script's fields; First throws when no object has the name.
    /// </summary>
    static GameObject Find(string name) => Host.Objects.First(o => o.name == name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Null when the Image has no sprite, which the draw case asserts for b1.
    /// </summary>
    static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;
    static float X(string name) => Find(name).GetComponent<RectTransform>().anchoredPosition3D.x;
    static float Y(string name) => Find(name).GetComponent<RectTransform>().anchoredPosition3D.y;
    /// <summary>
    /// Tests expect (true, true) while play runs and (false, false) at pause, half time and full
    /// time.
    /// </summary>
    static (bool, bool) InPlayScores() => (Find("TeamAScoreObj_a").activeSelf, Find("TeamBScoreObj_b").activeSelf);

    [Fact]
    public void ImageBlinksEveryHalfSecondUntilStopped()
    {
        // One 0.02 s frame runs Start and leaves alpha at 0; 25 more frames (0.5 s) bring it to 1
        // and 25 more back to 0. After StopBlinking, 30 frames (0.6 s) pass without it returning
        // to 1.
        var image = Load<BlinkingImage>("wait 0.02").GetComponent<Image>();
        Assert.Equal(0, image.color.a);
        Do("wait 0.5");
        Assert.Equal(1, image.color.a);
        Do("wait 0.5", "StopBlinking", "wait 0.6");
        Assert.Equal(0, image.color.a);
    }

    [Fact]
    public void AnAlphaOtherThanZeroOrOneNeverBlinks()
    {
        // The alpha is set before any frame, so Start already sees 0.5, and 100 frames later it is
        // unchanged.
        var image = Load<BlinkingImage>().GetComponent<Image>();
        image.color = new Color(1, 1, 1, 0.5f);
        Do("wait 2");
        Assert.Equal(0.5f, image.color.a);
    }

    [Fact]
    public void DemoStartsTheAdNetworksAndItsButtonsShowAds()
    {
        // The one frame runs Start, whose four effects are asserted in order.
        Load<DemoADs>("wait 0.02");
        Assert.Equal(new[] { "HeyzapAds.Start(\"YOUR_HEYZAP_PUBLISHER_ID\", 0)", "Advertisement.Initialize(\"YOUR_UNITY_ADS_GAME_ID\")",
            "StartAppWrapper.init()", "StartAppWrapper.loadAd()" }, Host.Effects);
        Host.Effects.Clear();
        // The two set commands raise the stub flags, so both Show lines appear without their "no
        // ad" suffix; the Startapp button shows an ad and then loads the next.
        Do("set HZInterstitialAd.available true", "set Advertisement.ready true", "Heyzap", "Unity", "AdmobInterstitial", "Startapp");
        Assert.Equal(new[] { "HZInterstitialAd.Show()", "Advertisement.Show()", "Admob.showInterstitial = true",
            "StartAppWrapper.showAd()", "StartAppWrapper.loadAd()" }, Host.Effects);
    }

    [Fact]
    public void LoadingAsksAdMobOnceAndFallsBackToStartAppOnce()
    {
        // 3.9 s is 195 frames with no AdMob request. 0.2 s more reaches 4.1 s; then, with the
        // failure flag raised, 0.8 s more brings exactly one request and no StartApp ad yet.
        Load<LoadingHandler>("wait 3.9");
        Assert.Equal(0, Count("Admob.showInterstitial = true"));
        Do("wait 0.2", "set LoadingHandler.failedtoload true", "wait 0.8");
        Assert.Equal(1, Count("Admob.showInterstitial = true"));
        Assert.Equal(0, Count("StartAppWrapper.showAd()"));
        // By 0.3 s later the flag is down again; the final list holds the single StartApp fallback
        // with its reload, then level 1 from calling LoadLevel directly.
        Do("wait 0.3");
        Assert.False(LoadingHandler.failedtoload);
        Do("wait 3", "LoadLevel");
        Assert.Equal(new[] { "Admob.showInterstitial = true", "StartAppWrapper.showAd()", "StartAppWrapper.loadAd()",
            "Application.LoadLevel(1)" }, Host.Effects);
    }

    [Fact]
    public void MenuStartsWithSoundOnAndSlidesTheButtonsIn()
    {
        // Prefs, pause and SoundOn are put in the sound-off state before the first frame; 1.5 s
        // (75 frames) later they all read sound on again and only the Heyzap start was printed.
        var menu = Load<MainMenu>("pref SoundOn 0", "pref SoundOff 1", "set AudioListener.pause true");
        menu.SoundOn.SetActive(false);
        Do("wait 1.5");
        Assert.Equal(new[] { "HeyzapAds.Start(\"YOUR_HEYZAP_PUBLISHER_ID\", 0)" }, Host.Effects);
        Assert.True(menu.sphere.GetComponent<Sphere>().pressiPhonePassButton);
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("SoundOn"), PlayerPrefs.GetInt("SoundOff")));
        Assert.Equal((true, false), (menu.SoundOn.activeSelf, menu.SoundOff.activeSelf));
        Assert.False(AudioListener.pause);
        // At 1.5 s only BtnPlay has reached 850 while BtnShare and BtnQuit are still at 0; 3 s
        // later all seven buttons stand at 850 or 200.
        Assert.Equal((850, 0, 0), (X("BtnPlay"), X("BtnShare"), X("BtnQuit")));
        Do("wait 3");
        Assert.Equal(new float[] { 850, 850, 850, 200, 200, 200, 200 },
            new[] { "BtnPlay", "BtnShare", "BtnQuit", "BtnMore", "BtnRate", "BtnONSound", "BtnOffSound" }.Select(X));
    }

    [Fact]
    public void SoundOnPausesAudioAndSoundOffUndoesIt()
    {
        // The frame comes first so Start has run; the test above shows the menu's startup sets
        // sound on, which would undo a soundon called before it.
        var menu = Load<MainMenu>("wait 0.02", "soundon");
        Assert.True(AudioListener.pause);
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("SoundOn"), PlayerPrefs.GetInt("SoundOff")));
        Assert.Equal((false, true), (menu.SoundOn.activeSelf, menu.SoundOff.activeSelf));
        Do("soundoff");
        Assert.False(AudioListener.pause);
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("SoundOn"), PlayerPrefs.GetInt("SoundOff")));
        Assert.Equal((true, false), (menu.SoundOn.activeSelf, menu.SoundOff.activeSelf));
    }

    [Fact]
    public void MenuButtonsNavigate()
    {
        // No frame runs, so Start never does and the only effects are those of the five methods,
        // in call order.
        Load<MainMenu>("play", "MainMenuGame", "no", "Yes", "more");
        Assert.Equal(new[] { "Application.LoadLevel(\"T_Selection\")", "Application.LoadLevel(0)", "Application.LoadLevel(\"MainMenu\")",
            "Application.Quit()", "Application.OpenURL(\"https://play.google.com/store/apps/developer?id=Sample+Studio\")" }, Host.Effects);
    }

    [Fact]
    public void RateSlidesTheRateBarDown()
    {
        // After 1 s (50 frames) the rate panel's tween has finished at -563.
        Load<MainMenu>("wait 0.02", "rateus", "wait 1");
        Assert.Equal(-563, Y("RateBarPannel"));
    }

    [Fact]
    public void QuitShowsHeyzapWhenAvailableElseAsksAdMob()
    {
        // With no Heyzap ad available, Quit asks AdMob once, hides the main panel and slides the
        // quit panel to -563. The second Load starts fresh and raises the flag before any frame,
        // so the Heyzap Show is the only effect.
        var menu = Load<MainMenu>("wait 0.02", "Quit", "wait 1");
        Assert.Equal(1, Count("Admob.showInterstitial = true"));
        Assert.Equal(0, Count("HZInterstitialAd.Show()"));
        Assert.False(menu.MainMenuPannel.activeSelf);
        Assert.Equal(-563, Y("QuitPannel"));
        Load<MainMenu>("set HZInterstitialAd.available true", "Quit");
        Assert.Equal(new[] { "HZInterstitialAd.Show()" }, Host.Effects);
    }

    [Fact]
    public void ShareStartsAnAndroidChooserAtTheEndOfTheFrame()
    {
        // No frame has run, so the share coroutine has made no Java call yet; one frame resumes
        // it. The Android lines are the stub's names for each Java call, ending with
        // startActivity.
        Load<MainMenu>("shareGame");
        Assert.Empty(Host.Effects);
        Do("wait 0.02");
        Assert.Contains("android.content.Intent.setAction(\"android.content.Intent.ACTION_SEND\")", Host.Effects);
        Assert.Contains("android.content.Intent.setType(\"text/plain\")", Host.Effects);
        Assert.Contains("android.content.Intent.putExtra(\"android.content.Intent.EXTRA_SUBJECT\", \"Real Football Euro Star\")", Host.Effects);
        Assert.Contains("android.content.Intent.putExtra(\"android.content.Intent.EXTRA_TEXT\", \"\")", Host.Effects);
        Assert.Equal("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser(android.content.Intent, \"Share Via\"))",
            Host.Effects.Last());
    }

    [Fact]
    public void ClockShowsMatchTimeAndScoresAndStandsStillWhilePaused()
    {
        // f_value_a 1 and f_value_b 2 pick FlagsArcade[1] and [2], sprites Build made for a
        // Sprite[] field.
        var hud = Load<ScorerTimeHUD>("pref f_value_a 1", "pref f_value_b 2", "set ScorerTimeHUD.TRANSFORM_TIME 2", "wait 0.02");
        Assert.Equal(("FlagsArcade[1]", "FlagsArcade[2]"), (Sprite("TeamA_ff"), Sprite("TeamB_ff")));
        // 754 s reads 12:34 (12 × 60 + 34) on both the Text and the GUIText.
        Do("set ScorerTimeHUD.timeMatch 754", "set InGameState_Script.score_local 3", "set InGameState_Script.score_visiting 1", "wait 0.02");
        Assert.Equal(("12:34", "12:34"), (Text("TimerObj"), hud.GetComponent<GUIText>().text));
        Assert.Equal(("3", "1"), (Text("TeamAScoreObj"), Text("TeamBScoreObj")));
        Assert.Equal((true, true), InPlayScores());
        // 754 plus 2.04 after 51 frames (1.02 s), twice the frame time with TRANSFORM_TIME set to
        // 2; while paused the value stays put and the score objects hide.
        Do("wait 1");
        Assert.Equal(756.04f, hud.timeMatch, 0.01f);
        Do("pausedGame", "wait 1");
        Assert.Equal(756.04f, hud.timeMatch, 0.01f);
        Assert.Equal((false, false), InPlayScores());
    }

    [Theory]
    [InlineData("gameConinue")]
    [InlineData("PlayAgain")]
    public void HalfTimeComesOnceAndStopsTheClockUntilPlayGoesOn(string goOn)
    {
        // 2699.9 s is just under 45:00 (2700 s), so within the second the half-time panel comes in
        // to -600 with one match_end sound, the flags and the goals; Skip(1) passes over the first
        // effect.
        var hud = Load<ScorerTimeHUD>("pref f_value_a 1", "pref f_value_b 2", "set InGameState_Script.score_local 1",
            "set ScorerTimeHUD.timeMatch 2699.9", "wait 1");
        Assert.Equal(new[] { "AudioSource.PlayOneShot(match_end)" }, Host.Effects.Skip(1));
        Assert.Equal(("FlagsArcade[1]", "FlagsArcade[2]"), (Sprite("TeamAFlag_hlf"), Sprite("TeamBFlag_hlf")));
        Assert.Equal(("1", "0"), (Text("TeamAgoal_hlf"), Text("TeamBgoal_hlf")));
        Assert.Equal(-600, Y("half_pannel"));
        Assert.Equal("45:00", Text("TimerObj"));
        Assert.Equal((false, false), InPlayScores());
        // Either button resumes play: after 1 s the panel is back at 0, the clock reads 45:01 and
        // half time does not come again; GameEnd then brings the second match_end sound.
        Do(goOn, "wait 1");
        Assert.Equal(0, Y("half_pannel"));
        Assert.Equal("45:01", Text("TimerObj"));
        Assert.Equal(1, Count("AudioSource.PlayOneShot(match_end)"));
        Do("set ScorerTimeHUD.GameEnd true", "wait 0.02");
        Assert.Equal(2, Count("AudioSource.PlayOneShot(match_end)"));
        Assert.Equal((false, false), InPlayScores());
    }

    [Fact]
    public void FullTimeShowsTheEndPanelAndTheLoserAsksAdMobOnce()
    {
        // A 0-2 loss for the local side: the end panel slides to -600 with goals, names and flags,
        // AdMob is asked once, b1 and b2 get sprites_Images[0] and [1], and the draw panel stays
        // at 0.
        Load<ScorerTimeHUD>("pref f_value_a 1", "pref f_value_b 2", "pref country_a_name Spain", "pref country_b_name Italy",
            "set InGameState_Script.score_visiting 2", "wait 0.02", "set ScorerTimeHUD.GameEnd true", "wait 1");
        Assert.Equal(new[] { "Admob.showInterstitial = true", "AudioSource.PlayOneShot(match_end)" }, Host.Effects.Skip(1));
        Assert.Equal(("FlagsArcade[1]", "FlagsArcade[2]"), (Sprite("TeamAFlag_End"), Sprite("TeamBFlag_End")));
        Assert.Equal(("0", "2", "Spain", "Italy"), (Text("TeamAgoal_End"), Text("TeamBgoal_End"), Text("TeamAName_End"), Text("TeamBName_End")));
        Assert.Equal(-600, Y("game_endPannel"));
        Assert.Equal(("sprites_Images[0]", "sprites_Images[1]"), (Sprite("b1"), Sprite("b2")));
        Assert.Equal(0, Y("game_drawPannel"));
    }

    [Fact]
    public void FullTimeAdsByOutcomeWithOneStartAppFallbackPerFailure()
    {
        // A 2-0 local win also asks AdMob once but gives b1 and b2 sprites_Images[1] and [0].
        Load<ScorerTimeHUD>("set InGameState_Script.score_local 2", "wait 0.02", "set ScorerTimeHUD.GameEnd true", "wait 1");
        Assert.Equal(1, Count("Admob.showInterstitial = true"));
        Assert.Equal(("sprites_Images[1]", "sprites_Images[0]"), (Sprite("b1"), Sprite("b2")));
        // With a Unity ad ready, that ad is shown, and a raised failure flag brings neither AdMob
        // nor StartApp.
        Load<ScorerTimeHUD>("set Advertisement.ready true", "set InGameState_Script.score_local 2", "wait 0.02",
            "set ScorerTimeHUD.GameEnd true", "set ScorerTimeHUD.failedtoShow true", "wait 1");
        Assert.Equal((1, 0, 0), (Count("Advertisement.Show()"), Count("Admob.showInterstitial = true"), Count("StartAppWrapper.showAd()")));
        // A 0-1 loss and a 0-0 draw: AdMob once, and each of the two raised failure flags gives
        // one StartApp ad and one reload, after which the flag is down. Each Load resets the
        // scene, so the checks after the loop see the draw.
        foreach (var score in new[] { "1", "0" })
        {
            Load<ScorerTimeHUD>("pref f_value_b 2", "pref country_a_name Spain", "pref country_b_name Italy", $"set InGameState_Script.score_visiting {score}", $"set InGameState_Script.score_local 0",
                "wait 0.02", "set ScorerTimeHUD.GameEnd true", "set ScorerTimeHUD.failedtoShow true", "wait 1", "set ScorerTimeHUD.failedtoShow true", "wait 1");
            Assert.Equal((1, 2, 2), (Count("Admob.showInterstitial = true"), Count("StartAppWrapper.showAd()"), Count("StartAppWrapper.loadAd()")));
            Assert.False(ScorerTimeHUD.failedtoShow);
        }
        // With f_value_a unset, GetInt gives 0 and the draw shows FlagsArcade[0]; b1 gets no
        // sprite in a draw.
        Assert.Equal(("0", "0", "Spain", "Italy", -600f), (Text("TeamAgoal_draw"), Text("TeamBgoal_draw"), Text("TeamAName_draw"),
            Text("TeamBName_draw"), Y("game_drawPannel")));
        Assert.Equal(("FlagsArcade[0]", "FlagsArcade[2]", null), (Sprite("TeamAFlag_Draw"), Sprite("TeamBFlag_Draw"), Sprite("b1")));
    }

    [Fact]
    public void PauseShowsThePanelWithAnAdAndTheButtonsLeave()
    {
        // Pausing after one frame slides the pause panel to -600 with score, names and flags, and
        // asks AdMob once.
        var hud = Load<ScorerTimeHUD>("pref f_value_a 1", "pref f_value_b 2", "pref country_a_name Spain", "pref country_b_name Italy",
            "set InGameState_Script.score_local 1", "wait 0.02", "pausedGame", "wait 1");
        Assert.Equal(1, Count("Admob.showInterstitial = true"));
        Assert.Equal(-600, Y("PausePannel"));
        Assert.Equal(("1", "0", "Spain", "Italy"), (Text("TeamAgoal_puse"), Text("TeamBgoal_puse"), Text("TeamAName_pause"), Text("TeamBName_pause")));
        Assert.Equal(("FlagsArcade[1]", "FlagsArcade[2]"), (Sprite("flag_a"), Sprite("flag_b")));
        var paused = hud.timeMatch;
        // Resume brings the panel back to 0 and the scores back, and the clock runs exactly one
        // more second over 50 frames.
        Do("Resume", "wait 1");
        Assert.Equal(0, Y("PausePannel"));
        Assert.Equal((true, true), InPlayScores());
        Assert.Equal(paused + 1, hud.timeMatch, 0.01f);
        // With a Unity ad ready, each pause and button pair adds an ad and a level load; Home and
        // Restart both clear Game_Paused, and PlayAgainEnd loads the match and clears both end
        // flags. Skip(2) passes over the first two effects.
        Do("set Advertisement.ready true", "pausedGame", "Home");
        Assert.False(ScorerTimeHUD.Game_Paused);
        Do("pausedGame", "Restart");
        Assert.False(ScorerTimeHUD.Game_Paused);
        Do("set ScorerTimeHUD.GameEnd true", "set ScorerTimeHUD.Game_half true", "PlayAgainEnd");
        Assert.False(ScorerTimeHUD.GameEnd || ScorerTimeHUD.Game_half);
        Assert.Equal(new[] { "Advertisement.Show()", "Application.LoadLevel(\"MainMenu\")", "Advertisement.Show()",
            "Application.LoadLevel(\"Football_Match\")", "Application.LoadLevel(\"Football_Match\")" }, Host.Effects.Skip(2));
    }
}
