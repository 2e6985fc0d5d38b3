/*
 * Runs one level's flow: the finish, crash, pause and settings panels, and the saved progress that
 * picks the next level. Progress lives in PlayerPrefs: "ALV" is the current level, "ATM" the
 * current theme, and "<theme>_<level>" set to 1 marks a level unlocked. Finishing or skipping
 * advances ALV/ATM first; ClickNext or ClickNextSkip then reads them back and opens scene
 * "T<theme>_L<level>" through the LOADER object's loadingCode. Each panel change also turns the
 * "center" camera's orbit off or on, and several paths ask a native Android class for
 * interstitials.
 */
using UnityEngine;

public class levelControl : MonoBehaviour {
 
    [Header("GUI")]
    public GameObject GUI_onsuccess;
    public GameObject GUI_oncrash;
    public GameObject GUI_playscreen;
    public GameObject GUI_onpause;
    public GameObject GUI_setting;
    
    [Header("SOUND")]
    public GameObject DontDestroySound;
    [Header("Blink Material")]
    public Material blinkMaterial;
    Material normMaterial;
    GameObject blinkObject;

    bool success = false;
    bool crash = false;

    public bool sfxEn = true;

    GameObject LOADER;
    GameObject addStatics;

    GameObject camx;

    void Update()
    {
        // The back key is ignored once the level has ended; otherwise it closes settings first,
        // else toggles pause.
        if (Input.GetKeyUp(KeyCode.Escape) && crash == false && success == false)
        {
            if (GUI_setting.activeSelf == true)
            {
                ClickCloseSetting();
          
            }else if(GUI_onpause.activeSelf == false)
            {
                ClickPause();
               
            }
            else
            {
                ClickPauseContunie();
            }
        }
    }

    /// <summary>
    /// The ad delay, camera stop, play-screen hide and native passLevel call run on every call;
    /// only the first end of the level, with no earlier crash or success, records success and
    /// advances progress.
    /// </summary>
    public void _OnFinish()
    {
       
        Invoke("showInterstitial",.8f);

        disCam();
        GUI_playscreen.SetActive(false);
        AndroidJavaClass javaClass = new AndroidJavaClass("com.crazy.craft.Ads");
        javaClass.CallStatic("passLevel", 1);

        if (crash == false && success == false)
        {
          
            success = true;
            GUI_onsuccess.SetActive(true);
            GUI_onsuccess.GetComponent<guiAnm_panel>()._openPanel();

            int currentLevel = PlayerPrefs.GetInt("ALV", 1);

            // Seventy levels per theme: e.g. ALV 12 in theme 3 unlocks "3_13" and sets ALV to 13;
            // from ALV 70 the theme rolls over.
            if (currentLevel + 1 != 71)
            {
                currentLevel = currentLevel + 1;
                PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1).ToString() + "_" + currentLevel.ToString(), 1);
                PlayerPrefs.SetInt("ALV", currentLevel);
                CheckTheme();
            }
            else
            {
                // At theme 7 level 70 nothing advances; otherwise ALV resets to 1, ATM increments,
                // and the new theme's first level is unlocked.
                if (PlayerPrefs.GetInt("ATM", 1) != 7)
                {
                    PlayerPrefs.SetInt("ALV",1);
                    PlayerPrefs.SetInt("ATM", PlayerPrefs.GetInt("ATM", 1) + 1);
                    PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_1", 1);
                    CheckTheme();
                }
            }
        }
    }
    /// <summary>
    /// Same guard as _OnFinish: a crash after success, or a second crash, only repeats the ad,
    /// camera and play-screen steps.
    /// </summary>
    public void _OnCrash(GameObject crashObject)
    {
        Invoke("showInterstitial", .8f);
        disCam();
        GUI_playscreen.SetActive(false);
        {
            if (crash == false && success== false)
            {
                crash = true;
                GUI_oncrash.SetActive(true);
                GUI_oncrash.GetComponent<guiAnm_panel>()._openPanel();
                startBlink(crashObject);
            }
        }
        
    }

    /// <summary>
    /// Objects without a Renderer end the level without blinking.
    /// </summary>
    void startBlink(GameObject crashObject)
    {
        if (crashObject.GetComponent<Renderer>() != null)
        {
            normMaterial = crashObject.GetComponent<Renderer>().material;
            blinkObject = crashObject;
            InvokeBlinkOn();
        }
    }

    /// <summary>
    /// InvokeBlinkOn and InvokeBlinkOff schedule each other, showing blinkMaterial for 0.3 s and
    /// the saved material for 0.4 s in a loop that nothing here cancels.
    /// </summary>
    void InvokeBlinkOn()
    {
        blinkObject.GetComponent<Renderer>().material = blinkMaterial;
        Invoke("InvokeBlinkOff",0.3f);
    }

    void InvokeBlinkOff()
    {
        blinkObject.GetComponent<Renderer>().material = normMaterial;
        Invoke("InvokeBlinkOn", 0.4f);
    }

    /// <summary>
    /// SfxON and SfxOFF only flip the in-memory flag; neither writes the "SFX" preference that
    /// Start reads.
    /// </summary>
    public void SfxON()
    {
        sfxEn = true;
    }
    public void SfxOFF()
    {
        sfxEn = false;
    }

    void Start()
    {
        camx = GameObject.Find("center");
        // A stored 0, which is also the default, means sound effects on.
        if (PlayerPrefs.GetInt("SFX", 0) == 0)
        {
            sfxEn = true;
        }
        else
        {
            sfxEn = false;
        }

        // Keeps one music object by name across scenes, created from the prefab only when none
        // exists; the catch swallows any failure so the rest of Start still runs.
        try
        {

            if (GameObject.Find("DontDestroySound") == null)
            {
                Instantiate(DontDestroySound).name = "DontDestroySound";
            }
            else
            {
                Debug.Log("Var");
            }
            // A nonzero "MUSIC" value mutes it; the default 0 leaves it playing.
            GameObject.Find("DontDestroySound").GetComponent<AudioSource>().mute = PlayerPrefs.GetInt("MUSIC", 0) != 0;
        }
        catch
        { 
        }


        // Both scene objects must exist: addStatics is used at once, LOADER by the Click methods.
        addStatics = GameObject.Find("addStatics");
        LOADER = GameObject.Find("LOADER");
       
            
        addStatics.GetComponent<serverstatics>().UpdateAds();
    }


    /// <summary>
    /// Reopens whatever ALV now holds, relying on the caller having advanced it; at theme 7 level
    /// 70 it returns to the "main" scene instead.
    /// </summary>
    public void ClickNextSkip(bool skip = false)
    {


        int currentLevel = PlayerPrefs.GetInt("ALV", 1);
        if (PlayerPrefs.GetInt("ATM", 1) == 7 && currentLevel == 70)
        {
            Application.LoadLevel("main");
            return;
        }
        // Re-marks the level unlocked and rechecks themes before loading, e.g. ALV 5 in theme 1
        // opens "T1_L05".
        PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1).ToString() + "_" + currentLevel.ToString(), 1);
        PlayerPrefs.SetInt("ALV", currentLevel);
        CheckTheme();
        LOADER.GetComponent<loadingCode>().openLevel("T" + PlayerPrefs.GetInt("ATM", 1).ToString() + "_L" + currentLevel.ToString("00"));

    }

    /// <summary>
    /// Same as ClickNextSkip, preceded by serverstatics.ShowBaby.
    /// </summary>
    public void ClickNext()
    {
        serverstatics.ShowBaby();
        int currentLevel = PlayerPrefs.GetInt("ALV", 1);
        if (PlayerPrefs.GetInt("ATM", 1) == 7 && currentLevel == 70)
        {
            Application.LoadLevel("main");
            return;
        }
        PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1).ToString() + "_" + currentLevel.ToString(), 1);
        PlayerPrefs.SetInt("ALV", currentLevel);
        CheckTheme();
        LOADER.GetComponent<loadingCode>().openLevel("T" + PlayerPrefs.GetInt("ATM", 1).ToString() + "_L" + currentLevel.ToString("00"));
        
    }

  
    /// <summary>
    /// Pause and settings share this order: stop the orbit, hide the play screen, start the fade,
    /// show the panel, then request a tagged interstitial.
    /// </summary>
    public void ClickPause(){
        disCam();
        GUI_playscreen.SetActive(false);
        GUI_onpause.GetComponent<guiAnm_panel>()._openPanel();
        GUI_onpause.SetActive(true);
        AndroidJavaClass javaClass = new AndroidJavaClass("com.crazy.craft.Ads");
        javaClass.CallStatic("showInterstitial","intervalpause");

    }

    public void ClickPauseContunie()
    {
        enCam();
        GUI_onpause.SetActive(false);
        GUI_playscreen.SetActive(true);
    }
    public void ClickMain()
    {  
         LOADER.GetComponent<loadingCode>().openLevel("main");
    }

    /// <summary>
    /// Replays the level in ALV without touching progress.
    /// </summary>
    public void ClickRestart()
    {
        serverstatics.ShowBaby();
        int currentLevel = PlayerPrefs.GetInt("ALV", 1);
        LOADER.GetComponent<loadingCode>().openLevel("T" + PlayerPrefs.GetInt("ATM", 1).ToString() + "_L" + currentLevel.ToString("00"));
    }

    /// <summary>
    /// Each skip costs one from the "ESCAPE" count, 50 by default; at 0 the call does nothing.
    /// Advancing mirrors _OnFinish, so at theme 7 level 70 nothing moves and ClickNextSkip returns
    /// to "main".
    /// </summary>
    public void ClickSkipLevel()
    {
        if (PlayerPrefs.GetInt("ESCAPE", 50) > 0)
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.crazy.craft.Ads");
            javaClass.CallStatic("showInterstitial", "intervalskiplevel");


            int skipcount = PlayerPrefs.GetInt("ESCAPE", 50);
            skipcount = skipcount - 1;
            PlayerPrefs.SetInt("ESCAPE", skipcount);

            int currentLevel = PlayerPrefs.GetInt("ALV", 1);
            if (currentLevel + 1 != 71)
            {
                currentLevel = currentLevel + 1;
                PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1).ToString() + "_" + currentLevel.ToString(), 1);
                PlayerPrefs.SetInt("ALV", currentLevel);
                CheckTheme();
            }
            else
            {
                if (PlayerPrefs.GetInt("ATM", 1) != 7)
                {
                    PlayerPrefs.SetInt("ALV", 1);
                    PlayerPrefs.SetInt("ATM", PlayerPrefs.GetInt("ATM", 1) + 1);
                    PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_1", 1);
                    CheckTheme();
                }
            } 
            ClickNextSkip();
        }
    }
    public void ClickSetting()
    {
        disCam();
        GUI_playscreen.SetActive(false);
        GUI_setting.GetComponent<guiAnm_panel>()._openPanel();
        GUI_setting.SetActive(true);
        AndroidJavaClass javaClass = new AndroidJavaClass("com.crazy.craft.Ads");
        javaClass.CallStatic("showInterstitial", "intervallevelsetting");
    }
    public void ClickCloseSetting()
    {
        enCam();
        GUI_playscreen.SetActive(true);
        GUI_setting.SetActive(false);
    }


    /// <summary>
    /// Counts, for themes 1 to 6, the unbroken run of unlocked levels from level 1 up to 70. The
    /// break ends only that theme's run, so a gap in theme 1 caps its count without skipping later
    /// themes. Theme 7 levels are never counted.
    /// </summary>
    void CheckTheme()
    {
        int levelopened = 0;
        for (int i = 1; i != 7; i++)
        {

            for (int x = 1; x != 71; x++)
            {
                if (PlayerPrefs.GetInt(i.ToString() + "_" + x.ToString(), 0) == 1)
                {
                    levelopened = levelopened + 1;

                }
                else
                {
                    break;
                }
            }
        }
        // Thresholds are cumulative: theme 1 fully unlocked (70) passes 64 and opens theme 2; 130
        // needs all of theme 1 plus 60 of theme 2 to open theme 3.
        if (levelopened > 64)
        {
            PlayerPrefs.SetInt("T2", 1);
            PlayerPrefs.SetInt("2_1", 1);
            // The EVENT_T flag makes each theme's analytics event fire once, while the unlock keys
            // are rewritten on every check.
            if (PlayerPrefs.GetInt("EVENT_T2", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T2", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_02", "OPEN", 0, false);
            }
        }
        if (levelopened > 129)
        {
            PlayerPrefs.SetInt("T3", 1);
            PlayerPrefs.SetInt("3_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T3", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T3", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_03", "OPEN", 0, false);
            }
        }
        if (levelopened > 184)
        {
            PlayerPrefs.SetInt("T4", 1);
            PlayerPrefs.SetInt("4_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T4", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T4", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_04", "OPEN", 0, false);
            }
        }
        if (levelopened > 239)
        {
            PlayerPrefs.SetInt("T5", 1);
            PlayerPrefs.SetInt("5_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T5", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T5", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_05", "OPEN", 0, false);
            }
        }
        if (levelopened > 299)
        {
            PlayerPrefs.SetInt("T6", 1);
            PlayerPrefs.SetInt("6_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T6", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T6", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_06", "OPEN", 0, false);
            }
        }
        if (levelopened > 359)
        {
            PlayerPrefs.SetInt("T7", 1);
            PlayerPrefs.SetInt("7_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T7", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T7", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_07", "OPEN", 0, false);
            }
        }

        Debug.Log("Open level " + levelopened.ToString());
    }

    /// <summary>
    /// camx is set in Start, so these need Start to have run.
    /// </summary>
    void enCam()
    {
        camx.GetComponent<garageOrbit>().enorbit = true;
    }
    void disCam()
    {
        camx.GetComponent<garageOrbit>().enorbit = false;
    }
    /// <summary>
    /// Invoked by name 0.8 s after a finish or crash.
    /// </summary>
    void showInterstitial()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.crazy.craft.Ads");
        javaClass.CallStatic("showInterstitial", "intervalgameover");
    }

}
