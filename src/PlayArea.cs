/*
 * Runs the driving gameplay screen. It counts down a timer, watches static flags that other
 * scripts set for level completion and game over, and opens the matching panel. CHK_ALERT_OPEN
 * acts as a gate: while it is 1, the timer halts and no further outcome starts. When an outcome
 * fires, controlled cars are frozen through kinematic rigidbodies. Sound and ads go through the
 * objects named SOUND and AD_Prefeb when they exist, and progress, spins, gold and reset
 * allowances live in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayArea : MonoBehaviour
{
    public GameObject LVL_Complete_Can, LVL_Failed_Can;

    public GameObject Pause_Can, RateUS_Can;

    /// <summary>
    /// Other scripts, such as the wheel trigger and the hazards, set these flags to 1, and Update
    /// reads them each frame. Start resets them because static values outlive the scene.
    /// </summary>
    [HideInInspector]
    public static int CHK_LEVEL_Complete, CHK_GameOver;
    /// <summary>
    /// Holds 0 while play runs and 1 while the pause, complete or failed panel is up.
    /// </summary>
    int CHK_ALERT_OPEN;

    [HideInInspector]
    public static int LVL_Coin;

    /// <summary>
    /// Level_Manager also writes this static field, and the mode branch in Start overwrites it.
    /// </summary>
    public static float timeLeft = 300; 
    float minutes;
    float seconds;

    [HideInInspector]
    public static int Total_LVL_Coin;
    float timeCount;
    float C_minutes;
    float C_seconds;

    public Text LVL_NO_TXT, Time_TXT, LVLCoin_TXT, LVLComp_Time_TXT, LVLComp_TotalCoin_TXT, LVLComp_Track_TXT, CarReset_TXT;

    public Button DoubleCash_BT, WatchVideo_BT, Pause_BT;

    public RCC_CarControllerV3[] carControllers;

    public GameObject[] LVL_CheckPoint_Obj, LVL_Mode_Obj;

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1;
        AudioListener.volume = 1;

        PlayerPrefs.SetInt("CAR_SOUND", 0);

        if (PlayerPrefs.GetInt("MUSIC") == 0)
        {
            GameObject go = GameObject.Find("SOUND");

            if (go)
            {
                go.GetComponent<Sound_Manager>().PlayareaBG_Sound();
            }
        }

        CHK_LEVEL_Complete = 0; CHK_GameOver = 0;
        CHK_ALERT_OPEN = 0;
        // Each run starts with three car resets, and RESET_CAR spends them.
        PlayerPrefs.SetInt("Car_RESET_3TIME", 3);

        Total_LVL_Coin = 0;
        LVL_Coin = 0;
        timeCount = 0;
        // Only cars that exist at Start are collected. Every freeze, reset and resume loops over
        // this array and acts only on cars with canControl set.
        carControllers = FindObjectsOfType<RCC_CarControllerV3>();

        // MODE_TYPE 2 turns on the mode objects and takes a per-level limit from CheckLVL_POINT.
        // Any other mode gets a flat 300 seconds and hides the mode objects.
        if (PlayerPrefs.GetInt("MODE_TYPE") == 2)
        {
            CheckLVL_POINT();
            for(int i=0;i< LVL_Mode_Obj.Length;i++)
            {
                LVL_Mode_Obj[i].SetActive(true);
            }
        }
        else
        {
            timeLeft = 300;
            for (int i = 0; i < LVL_Mode_Obj.Length; i++)
            {
                LVL_Mode_Obj[i].SetActive(false);
            }
        }
    }

    void CheckLVL_POINT()
    {
        int LVL_NO = PlayerPrefs.GetInt("LVL_NO");

        // LVL_NO must be from 1 to LVL_CheckPoint_Obj.Length. Level 4 enables element 3 and gets
        // 110 seconds, while levels past 10 keep whatever timeLeft already held.
        LVL_CheckPoint_Obj[LVL_NO - 1].SetActive(true);
        if (LVL_NO == 1)
        {
            timeLeft = 60;
        }
        else if (LVL_NO == 2)
        {
            timeLeft = 70;
        }
        else if (LVL_NO == 3)
        {
            timeLeft = 90;
        }
        else if (LVL_NO == 4)
        {
            timeLeft = 110;
        }else if (LVL_NO == 5)
        {
            timeLeft = 130;
        }else if (LVL_NO == 6)
        {
            timeLeft = 160;
        }else if (LVL_NO == 7)
        {
            timeLeft = 190;
        }else if (LVL_NO == 8)
        {
            timeLeft = 200;
        }else if (LVL_NO == 9)
        {
            timeLeft = 210;
        }else if (LVL_NO == 10)
        {
            timeLeft = 215;
        }
    }

    void Update()
    {
        // The countdown runs only while no panel is open, so pausing freezes both the remaining
        // time and the displayed time.
        if (timeLeft > 0 && CHK_ALERT_OPEN == 0)
        {
            timeLeft -= Time.deltaTime;
            // Example: 125.4 seconds left gives 2 minutes and 5 seconds, which displays as
            // "02:05".
            minutes = Mathf.Floor(timeLeft / 60);
            seconds = Mathf.Floor(timeLeft % 60);

            timeCount += Time.deltaTime;
            C_minutes = Mathf.Floor(timeCount / 60);
            C_seconds = timeCount % 60;
        }
        else if (timeLeft <= 0)
        {
            // Once time runs out, the display stays at 00:00 instead of showing a negative value.
            minutes = 0; seconds = 0;
        }
        Time_TXT.text = "TIME - " + minutes.ToString("00") + ":" + seconds.ToString("00");

        // The three outcome checks run in this order, and each one sets CHK_ALERT_OPEN. If
        // completion and game over arrive in the same frame, only the completion panel opens.
        if (CHK_ALERT_OPEN == 0 && CHK_LEVEL_Complete == 1)
        {
            CHK_ALERT_OPEN = 1;
            foreach (RCC_CarControllerV3 cont in carControllers)
            {
                if (cont.canControl)
                {
                    // A kinematic rigidbody ignores physics forces, which holds the car in place
                    // while the panel is shown.
                    cont.GetComponent<Rigidbody>().isKinematic = true;
                }
            }

            PlayerPrefs.SetInt("CAR_SOUND", 1);

            StartCoroutine(LVL_Complete());
        }
        if (CHK_ALERT_OPEN == 0 && CHK_GameOver == 1)
        {
            CHK_ALERT_OPEN = 1;
            foreach (RCC_CarControllerV3 cont in carControllers)
            {
                if (cont.canControl)
                {
                    cont.GetComponent<Rigidbody>().isKinematic = true;
                }
            }
            PlayerPrefs.SetInt("CAR_SOUND", 1);
            AudioListener.volume = 0;

            StartCoroutine(GameOver());
        }
        if (CHK_ALERT_OPEN == 0 && timeLeft <= 0)
        {
            CHK_ALERT_OPEN = 1;
            foreach (RCC_CarControllerV3 cont in carControllers)
            {
                if (cont.canControl)
                {
                    cont.GetComponent<Rigidbody>().isKinematic = true;
                }
            }
            AudioListener.volume = 0;

            StartCoroutine(GameOver());
        }
    }

    /// <summary>
    /// Sets CHK_ALERT_OPEN, which halts the countdown and blocks the outcome checks until BT_Resume
    /// clears it.
    /// </summary>
    public void BT_Pause()
    {
        BT_Sound();

        AudioListener.volume = 0;

        CHK_ALERT_OPEN = 1;
        foreach (RCC_CarControllerV3 cont in carControllers)
        {
            if (cont.canControl)
            {
                cont.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
        Pause_Can.SetActive(true);
    }
    public void BT_Resume()
    {
        AudioListener.volume = 1;
        BT_Sound();

        CHK_ALERT_OPEN = 0;
        foreach (RCC_CarControllerV3 cont in carControllers)
        {
            if (cont.canControl)
            {
                cont.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        Pause_Can.SetActive(false);
    }
    public void BT_Restart()
    {
        BT_Sound();
        Time.timeScale = 1;
        Application.LoadLevel("Loading");
    }
    public void BT_Home()
    {
        BT_Sound();
        Time.timeScale = 1;
        GameObject ad = GameObject.Find("AD_Prefeb");

        if (ad)
        {
            ad.GetComponent<admobdemo>().Int_Ads_Show();
            ad.GetComponent<admobdemo>().AD_ShowChartBoostInt();
        }

        Application.LoadLevel("Splash");
    }
    /// <summary>
    /// Level 10 is the last level: finishing it goes to the Splash scene. Lower levels raise LVL_NO
    /// by one and reload through the Loading scene.
    /// </summary>
    public void BT_Next()
    {
        BT_Sound();
        GameObject ad = GameObject.Find("AD_Prefeb");

        if (ad)
        {
            ad.GetComponent<admobdemo>().Int_Ads_Show();

        }
        PlayerPrefs.SetInt("CHK_HOME", 1);

        if (PlayerPrefs.GetInt("LVL_NO") == 10)
        {
            Application.LoadLevel("Splash");
        }
        else
        {
            PlayerPrefs.SetInt("LVL_NO", PlayerPrefs.GetInt("LVL_NO") + 1);

            Application.LoadLevel("Loading");
        }
    }

    /// <summary>
    /// Plays the completion sound, silences both music sources and shows an ad. After one second it
    /// shows the panel and updates saved progress.
    /// </summary>
    IEnumerator LVL_Complete()
    {
        GameObject go = GameObject.Find("SOUND");

        if (go)
        {
            go.GetComponent<Sound_Manager>().LVL_Complete_Sound();

            go.GetComponent<Sound_Manager>().BG_Sound.volume = 0;

            go.GetComponent<Sound_Manager>().Playarea_BG.volume = 0;
        }

        GameObject go1 = GameObject.Find("AD_Prefeb");

        if (go1)
        {
            go1.GetComponent<admobdemo>().Int_Ads_Show();
        }

        yield return new WaitForSeconds(1);

        LVL_Complete_Can.SetActive(true);

        if (PlayerPrefs.GetInt("RATE_CLICK") == 0)
        {
            BT_RateUS_Open();
        }

        // Progress moves only on the first clear of the newest level. With LVL_COMPLETED at 3,
        // clearing level 3 raises it to 4, but replaying level 2 changes nothing.
        if (PlayerPrefs.GetInt("LVL_NO") >= PlayerPrefs.GetInt("LVL_COMPLETED"))
        {
            PlayerPrefs.SetInt("LVL_COMPLETED", PlayerPrefs.GetInt("LVL_COMPLETED") + 1);
        }
        PlayerPrefs.SetInt("RATE_ALERT_OPEN", PlayerPrefs.GetInt("RATE_ALERT_OPEN") + 1);

        // MMMMMMM counts completions. Starting from 0, it climbs to 3 over three clears, and the
        // fourth clear resets it and adds one to TOTAL_SPIN.
        if (PlayerPrefs.GetInt("MMMMMMM") >= 3)
        {
            PlayerPrefs.SetInt("MMMMMMM", 0);
            PlayerPrefs.SetInt("TOTAL_SPIN", PlayerPrefs.GetInt("TOTAL_SPIN") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("MMMMMMM", PlayerPrefs.GetInt("MMMMMMM") + 1);
        }

        yield return new WaitForSeconds(1);

        yield return new WaitForSeconds(2);

        AudioListener.volume = 0;
    }

    IEnumerator GameOver()
    {
        GameObject go = GameObject.Find("SOUND");

        if (go)
        {
            go.GetComponent<Sound_Manager>().GameOver_Sound();

            go.GetComponent<Sound_Manager>().BG_Sound.volume = 0;

            go.GetComponent<Sound_Manager>().Playarea_BG.volume = 0;
        }

        GameObject go1 = GameObject.Find("AD_Prefeb");

        if (go1)
        {
            go1.GetComponent<admobdemo>().Int_Ads_Show();
        }

        yield return new WaitForSeconds(1);

        LVL_Failed_Can.SetActive(true);

        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Credits the level coins to CURRENT_GOLD, then doubles the shown total. With 300 coins, gold
    /// rises by 300 and Total_LVL_Coin becomes 600. The button is then disabled, so this can happen
    /// only once.
    /// </summary>
    public void BT_DoubleCash()
    {
        PlayerPrefs.SetInt("CURRENT_GOLD", PlayerPrefs.GetInt("CURRENT_GOLD") + Total_LVL_Coin);
        Total_LVL_Coin *= 2;

        DoubleCash_BT.interactable = false;
        DoubleCash_BT.GetComponent<Scale_Animation>().enabled = false;
    }

    /// <summary>
    /// A reset is allowed only when a car's speed is below 5. If resets are left, it spends one,
    /// resets the car and calls Default_Gear_On_Reset on the Gear object. If none are left, a slow
    /// car ends the run instead.
    /// </summary>
    public void RESET_CAR()

    {
        foreach (RCC_CarControllerV3 cont in carControllers)
        {
            if (cont.canControl)
            {
                if (PlayerPrefs.GetInt("Car_RESET_3TIME") > 0 && cont.speed < 5)
                {
                    PlayerPrefs.SetInt("Car_RESET_3TIME", PlayerPrefs.GetInt("Car_RESET_3TIME") - 1);
                    BT_Sound();
                    cont.ResetCar_USER();

                    GameObject go1 = GameObject.Find("Gear");

                    if (go1)
                    {
                        go1.GetComponent<RCC_UIDashboardButton>().Default_Gear_On_Reset();
                    }
                }
                else if ( PlayerPrefs.GetInt("Car_RESET_3TIME") <= 0 && cont.speed < 5)
                {
                    CHK_GameOver = 1;
                }
            }
        }
    }

    public void RESET_CAR_Unlimited()
    {
        foreach (RCC_CarControllerV3 cont in carControllers)
        {
            if (cont.canControl)
            {
                cont.ResetCar_NO_LIMIT();
            }
        }
    }

    /// <summary>
    /// Revives the run after a failure. It closes the failed panel, clears the gate and the
    /// game-over flag so Update resumes, restores audio and resets the controlled cars. A remaining
    /// time of 30 seconds or less is raised to 60, so 20 becomes 60 while 45 stays 45.
    /// </summary>
    public void Watch_Video_Continue_Car()
    {
        BT_Sound();
        LVL_Failed_Can.SetActive(false);
        CHK_ALERT_OPEN = 0; CHK_GameOver = 0;
        AudioListener.volume = 1;
        // CAR_SOUND takes the saved SOUND value, replacing the 1 written when the run ended.
        PlayerPrefs.SetInt("CAR_SOUND", PlayerPrefs.GetInt("SOUND"));

        if (PlayerPrefs.GetInt("MUSIC") == 0)
        {
            GameObject go = GameObject.Find("SOUND");

            if (go)
            {
                go.GetComponent<Sound_Manager>().PlayareaBG_Sound();
            }
        }

        if (timeLeft <= 30)
        {
            timeLeft = 60;
        }

        foreach (RCC_CarControllerV3 cont in carControllers)
        {
            if (cont.canControl)
            {
                cont.ResetCar_USER();
            }
        }

        GameObject go1 = GameObject.Find("Gear");

        if (go1)
        {
            go1.GetComponent<RCC_UIDashboardButton>().Default_Gear_On_Reset();
        }

        WatchVideo_BT.interactable = false;
        WatchVideo_BT.GetComponent<Scale_Animation>().enabled = false;
    }

    void BT_RateUS_Open()
    {
        BT_Alert_Sound();
        RateUS_Can.SetActive(true);
    }
    public void BT_RateUS_YES()
    {
        BT_Sound();
        RateUS_Can.SetActive(false);

       
    }
    public void BT_RateUS_Later()
    {
        BT_Sound();
        RateUS_Can.SetActive(false);
    }
    /// <summary>
    /// Setting RATE_CLICK to 1 keeps the rating panel from opening after later completions.
    /// </summary>
    public void BT_RateUS_Never()
    {
        BT_Sound();
        RateUS_Can.SetActive(false);
        PlayerPrefs.SetInt("RATE_CLICK", 1);
    }

    /// <summary>
    /// This helper and BT_Alert_Sound do nothing when no object named SOUND exists.
    /// </summary>
    void BT_Sound()
    {
        GameObject go = GameObject.Find("SOUND");

        if (go)
        {
            go.GetComponent<Sound_Manager>().BT_CLICK_Sound();
        }
    }
    void BT_Alert_Sound()
    {
        GameObject go = GameObject.Find("SOUND");

        if (go)
        {
            go.GetComponent<Sound_Manager>().Alert_Open_Sound();
        }
    }
}
