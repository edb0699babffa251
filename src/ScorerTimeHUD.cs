/*
 * Runs the in-match HUD for a football game: it advances a scaled match clock, shows it as mm:ss,
 * mirrors the scores from the InGameState_Script found at Start, and slides overlay panels in and
 * out. Update stops the clock while any of the static flags Game_Paused, Game_half or GameEnd is
 * set. It opens the half-time panel once when the clock reaches 45 minutes, and the end and draw
 * panels once after GameEnd turns true. The public button handlers clear those flags, tween panels
 * back or reload scenes. Because the flags are static, they outlive a scene reload and are shared
 * with any other script that reads them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using StartApp;

public class ScorerTimeHUD : MonoBehaviour {

    #region Variables
    public Button b1;
    public Button b2;
    public Button TeamA_ff;
    public Button TeamB_ff;
    public Sprite[] sprites_Images;
    public RectTransform PausePannel;
    public RectTransform half_pannel;
    public RectTransform game_endPannel;
    public RectTransform game_drawPannel;
    /// <summary>
    /// Scales real seconds into match seconds; at 30, the 2700 match seconds to half-time take 2700
    /// / 30 = 90 real seconds.
    /// </summary>
    public float TRANSFORM_TIME = 1.0f;
   
    /// <summary>
    /// Match clock in seconds; only Update advances it, and it is never reset here.
    /// </summary>
    public float timeMatch;
    public int minutes;
    public int seconds;
    InGameState_Script inGame;
    
    /// <summary>
    /// Static, so it keeps its value across LoadLevel; Home and Restart clear it before loading a
    /// scene, because Start does not reset it.
    /// </summary>
    public static bool Game_Paused = false;
    public static bool Game_half;
    public static bool resetGame;
    public static bool GameEnd;
    public static bool Gamestart;
    // Define the Country A == Difination======================
    public GameObject TeamAName_pause;
    public GameObject TeamBName_pause;
    public GameObject TeamAName_End;
    public GameObject TeamBName_End;
    public GameObject TeamAName_hlf;
    public GameObject TeamBName_hlf;
    public GameObject TeamAName_draw;
    public GameObject TeamBName_draw;
    // Define the Country Score for pause screen==========================
    public GameObject TeamAgoal_hlf;
    public GameObject TeamBgoal_hlf;
    public GameObject TeamAgoal_draw;
    public GameObject TeamBgoal_draw;
    public GameObject TeamAgoal_puse;
    public GameObject TeamBgoal_puse;
    public GameObject TeamAgoal_End;
    public GameObject TeamBgoal_End;
    public Button TeamAFlag_End;
    public Button TeamBFlag_End;
    public Button TeamAFlag_hlf;
    public Button TeamBFlag_hlf;
    public Button TeamAFlag_Draw;
    public Button TeamBFlag_Draw;
    Text Txt_teamAName;
    Text Txt_teamBName;
    Text Txt_teamAName_hlf;
    Text Txt_teamBName_hlf;
    Text Txt_teamAName_draw;
    Text Txt_teamBName_draw;
    Text Txt_teamAName_End;
    Text Txt_teamBName_End;
    Text Txt_teamAgoal_hlf;
    Text Txt_teamBgoal_hlf;
    Text Txt_teamAgoal_End;
    Text Txt_teamBgoal_End;
    Text Txt_teamAgoal_puse;
    Text Txt_teamBgoal_puse;
    Text Txt_teamAgoal_draw;
    Text Txt_teamBgoal_draw;


    // GUI Outputs==============================
    public GameObject TimerObj;
    public Sprite[] FlagsArcade;
    public Button flag_b;
    public Button flag_a;
    Text Txt_timer;
    string time;
    /// <summary>
    /// Counters that gate one-shot events: each is raised to 1 and never lowered in this class, so
    /// each event happens at most once per component instance.
    /// </summary>
    int hlf_counter;
    int full_counter;
    int matchDraw;

    // Score Objects================
    public GameObject TeamAScoreObj;
    public GameObject TeamBScoreObj;
    public GameObject TeamAScoreObj_a;
    public GameObject TeamBScoreObj_b;
    Text score_teamA;
    Text score_teamB;

    AudioClip clip_one;
    public AudioSource ad;
    /// <summary>
    /// Counts plays of the match-end clip so the half-time sound plays once; the full-time block
    /// sets it back to 0 so the clip can play again.
    /// </summary>
    public int gamesound;
    public int addcounter;
    /// <summary>
    /// Latches the win-case ad request so it is made only once after GameEnd.
    /// </summary>
    bool playunity;

    // Failed To Show
    public static bool failedtoShow;
    #endregion
  
    /// <summary>
    /// Resets the per-match flags and counters and caches the Text components that later frames
    /// write to. Every referenced GameObject needs a Text component, or later assignments throw.
    /// </summary>
    void Start()
    {
        
        playunity = false;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
         addcounter = 0;
         clip_one = Resources.Load("Sounds/match_end", typeof(AudioClip)) as AudioClip;
         gamesound = 0;
         Gamestart = true;
         GameEnd = false;
         Game_half = false;

         // GetInt returns 0 for a missing key. Each stored flag value must be a valid index into
         // FlagsArcade.
        // Flag fetch ===========
        TeamA_ff.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_a")];
        TeamB_ff.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_b")];
      
        hlf_counter = 0;
        full_counter = 0;      
        score_teamA = TeamAScoreObj.GetComponent<Text>();
        score_teamB = TeamBScoreObj.GetComponent<Text>();
        Txt_timer = TimerObj.GetComponent<Text>();
        Txt_teamAName_draw = TeamAName_draw.GetComponent<Text>();
        Txt_teamBName_draw = TeamBName_draw.GetComponent<Text>();
        Txt_teamAgoal_draw = TeamAgoal_draw.GetComponent<Text>();
        Txt_teamBgoal_draw = TeamBgoal_draw.GetComponent<Text>();

        Txt_teamAName_End = TeamAName_End.GetComponent<Text>();
        Txt_teamBName_End = TeamBName_End.GetComponent<Text>();
        Txt_teamBgoal_End = TeamBgoal_End.GetComponent<Text>();
        Txt_teamAgoal_End = TeamAgoal_End.GetComponent<Text>();

        Txt_teamAName = TeamAName_pause.GetComponent<Text>();
        Txt_teamBName = TeamBName_pause.GetComponent<Text>();
        Txt_teamAgoal_puse = TeamAgoal_puse.GetComponent<Text>();
        Txt_teamBgoal_puse = TeamBgoal_puse.GetComponent<Text>();

        Txt_teamAgoal_hlf = TeamAgoal_hlf.GetComponent<Text>();
        Txt_teamBgoal_hlf = TeamBgoal_hlf.GetComponent<Text>();
         // Update reads state and scores from this object every frame, so a scene without an
         // InGameState_Script makes Update throw.
         inGame = FindObjectOfType(typeof(InGameState_Script)) as InGameState_Script;
    }


    void Update()
    {
        // The small in-play score labels hide whenever any overlay is up and reappear once all
        // three flags are false.
        if (GameEnd || Game_Paused || Game_half)
        {

            TeamAScoreObj_a.SetActive(false);
            TeamBScoreObj_b.SetActive(false);

        }
        else
        {
            TeamAScoreObj_a.SetActive(true);
            TeamBScoreObj_b.SetActive(true);
        }
        if (Game_Paused == false&& Game_half == false && GameEnd==false)
        {
            // The clock only advances in the Play state, but it is reformatted and shown every
            // unpaused frame.
            if (inGame.state == InGameState.Play)
            {
                timeMatch += Time.deltaTime * TRANSFORM_TIME;
            }

            // timeMatch, in seconds, is taken as whole hundredths, so minutes and seconds come from the
            // same integer. Example: 2723.45 gives 272345, minutes 272345 / 6000 = 45, seconds (272345
            // % 6000) / 100 = 23, shown as "45:23".
            int hundredths = (int)(timeMatch * 100);
            minutes = hundredths / 6000;
            seconds = (hundredths % 6000) / 100;
            time = string.Format("{0:00}:{1:00}", minutes, seconds);
            GetComponentInChildren<GUIText>().text = time;
            Txt_timer.text = time;
            {
                // minutes above 44 means at least 45, so half-time begins at timeMatch 2700.
                // hlf_counter keeps it from firing again when the clock resumes past that point.
                if (minutes > 44f && hlf_counter < 1)
                {
                    if (gamesound < 1)
                    {
                        ad.PlayOneShot(clip_one);
                        gamesound++;

                    }

                    TeamAFlag_hlf.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_a")];
                    TeamBFlag_hlf.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_b")];
                    Txt_teamAgoal_hlf.text = inGame.score_local.ToString();
                    Txt_teamBgoal_hlf.text = inGame.score_visiting.ToString();
                    Game_half = true;
                    // Starts the slide that brings the half-time panel in; gameConinue and
                    // PlayAgain slide it back by +600.
                    StartCoroutine(TweenCall("YAxis", half_pannel, -600, 0, 0));

                    hlf_counter++;
                }
            }
        }
        // Scoring Set ====
        score_teamA.text = inGame.score_local.ToString();
        score_teamB.text = inGame.score_visiting.ToString();
        //****************Call Full Time ****************
        if (GameEnd == true)
        {
            // After GameEnd, the ad branch depends on the result: a loss or a draw requests the
            // interstitial once and shows the fallback ad each time failedtoShow is set; a home
            // win tries the Unity ad first.
            if (inGame.score_local < inGame.score_visiting)
            {
                if (addcounter < 1)
                {                   
                    Admob.showInterstitial = true;
                    addcounter++;
                }
                if (failedtoShow == true)
                {
                    StartAppWrapper.showAd();
                    StartAppWrapper.loadAd();
                    failedtoShow = false;
                }

            }
            else if (inGame.score_local > inGame.score_visiting)
            {
                        
                // When the Unity ad is not ready, the interstitial flag is raised instead, and
                // either way playunity stops further requests.
                if (playunity == false)
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    else
                    {
                        Admob.showInterstitial = true;
                    }
                    playunity = true;
                }
            }
            else
            {
                if (addcounter < 1)
                {
                    Admob.showInterstitial = true;
                    addcounter++;
                }
                if (failedtoShow == true)
                {
                    StartAppWrapper.showAd();
                    StartAppWrapper.loadAd();
                    failedtoShow = false;
                }
            }
            // Fills and slides in the end panel once. gamesound is reset first so the end clip
            // plays even after the half-time clip has played.
            if (full_counter < 1)
            {
                if (gamesound > 0)
                {
                    gamesound = 0;
                }
                if (gamesound < 1)
                {
                    ad.PlayOneShot(clip_one);
                    gamesound++;

                }
                TeamAFlag_End.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_a")];
                TeamBFlag_End.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_b")];
                StartCoroutine(TweenCall("YAxis", game_endPannel, -600, 0, 0));
                Txt_teamBgoal_End.text = inGame.score_visiting.ToString();
                Txt_teamAgoal_End.text = inGame.score_local.ToString();
                Txt_teamAName_End.text = PlayerPrefs.GetString("country_a_name");
                Txt_teamBName_End.text = PlayerPrefs.GetString("country_b_name");
                // Picks the b1 and b2 sprites for the winning side; on a draw neither branch runs
                // and they keep their current sprites.
                if (inGame.score_visiting > inGame.score_local)
                {
                    b1.image.sprite = sprites_Images[0];
                    b2.image.sprite = sprites_Images[1];
                   
                }
                else if (inGame.score_visiting < inGame.score_local)
                {
                    b1.image.sprite = sprites_Images[1];
                    b2.image.sprite = sprites_Images[0];
                    
                }

                full_counter++;
            }
            // A draw also slides in the draw panel on top of the end panel, guarded by matchDraw
            // so it happens once.
            if (inGame.score_local == inGame.score_visiting && matchDraw < 1)
            {
                TeamAFlag_Draw.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_a")];
                TeamBFlag_Draw.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_b")];
                Txt_teamBgoal_draw.text = inGame.score_visiting.ToString();
                Txt_teamAgoal_draw.text = inGame.score_local.ToString();
                Txt_teamAName_draw.text = PlayerPrefs.GetString("country_a_name");
                Txt_teamBName_draw.text = PlayerPrefs.GetString("country_b_name");
                StartCoroutine(TweenCall("YAxis", game_drawPannel, -600, 0, 0));

                matchDraw++;
            }
        }
    }

    /// <summary>
    /// Waits waitDelayCoroutine seconds, then spring-eases obj over 0.6 s by tweenValue relative to
    /// its current anchored position. Since moves are relative, each -600 show must be matched by
    /// one +600 hide to return a panel to where it began. An axis string other than "XAxis" or
    /// "YAxis" does nothing.
    /// </summary>
    private IEnumerator TweenCall(string XorY, RectTransform obj, float tweenValue, float tweenDelayTime, float waitDelayCoroutine)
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
    /// Requests an ad on every pause, then fills the pause panel with scores, names and flags.
    /// Setting Game_Paused freezes the clock and hides the in-play score labels.
    /// </summary>
    public void pausedGame()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
             Admob.showInterstitial = true;
        }
        Txt_teamAgoal_puse.text = inGame.score_local.ToString();
        Txt_teamBgoal_puse.text = inGame.score_visiting.ToString();
        Game_Paused = true;
        StartCoroutine(TweenCall("YAxis", PausePannel, -600, 0, 0));
        Txt_teamAName.text = PlayerPrefs.GetString("country_a_name");
        Txt_teamBName.text = PlayerPrefs.GetString("country_b_name");
        // Flag Load
        flag_a.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_a")];
        flag_b.image.sprite = FlagsArcade[PlayerPrefs.GetInt("f_value_b")];
    }

    public void Home()
    {
       
        Game_Paused = false;
        // Switching scenes destroys this component, so its instance counters start over. The
        // static flags keep their values, which is why Game_Paused is cleared first.
        Application.LoadLevel("MainMenu");
       
    }
    public void Resume()
    {
        resetGame = true;
        Game_Paused = false;
        // Reverses the pause panel's -600 slide.
        StartCoroutine(TweenCall("YAxis", PausePannel, 600, 0, 0));
    }
    public void Restart()
    {
       
        Game_Paused = false;
       
            Application.LoadLevel("Football_Match");          
      
    }
    /// <summary>
    /// Hides the half-time panel and clears the flags so the clock runs again from where it
    /// stopped.
    /// </summary>
    public void PlayAgain()
    {
        
        Game_half = false;
        GameEnd = false;
        resetGame = true;
        StartCoroutine(TweenCall("YAxis", half_pannel, 600, 0, 0));
    }
    public void PlayAgainEnd()
    {
        Game_half = false;
        GameEnd = false;
        resetGame = true;
        // Reloading the match scene runs Start again, which clears GameEnd and Game_half. Setting
        // them here also covers other scripts that run before that Start.
        Application.LoadLevel("Football_Match");
    }
    /// <summary>
    /// Same effect as PlayAgain; the tween starts before the flags clear, but both happen in the
    /// same frame.
    /// </summary>
    public void gameConinue()
    {

        StartCoroutine(TweenCall("YAxis", half_pannel, 600, 0, 0));
        Game_half = false;
        GameEnd = false;
        resetGame = true;
    }
}
