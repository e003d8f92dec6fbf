/*
 * Keeps one persistent audio object across scenes and offers methods that play menu music,
 * play-area music and effect sounds. A saved MUSIC or SOUND value of 0 lets that music or those
 * effects play. Each frame it also polls saved flags to grant a spin after a rewarded video, then
 * runs a 150-second countdown stored in ENABLE_TIME.
 */
using UnityEngine;
using System.Collections;

public class Sound_Manager : MonoBehaviour {

    public AudioSource BG_Sound, BT_Sound, BT_Sound_2, BT_Buy_Sound, LVL_Complete, GAME_OVER, Clock;

    public static Sound_Manager instance;

    public AudioSource Playarea_BG;

    public AudioClip[] Playarea_Clip;

    public AudioSource Horn_S, POINT_Collect_S;

    /// <summary>
    /// The first instance survives scene loads, and any later copy, such as one placed in a
    /// reloaded scene, destroys itself.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        BG_Play();
        PlayerPrefs.SetInt("ENABLE_TIME", 0);
    }

    void Update()
    {

        // Both flags are cleared before the spin is granted, so one completed video yields only
        // one spin.
        if (PlayerPrefs.GetInt("VIDEO_COMPLETED_CHK") == 1)
        {
            PlayerPrefs.SetInt("VIDEO_COMPLETED_CHK", 0);

            if (PlayerPrefs.GetInt("RWD_VIDEO_CALL") == 1)
            {
                PlayerPrefs.SetInt("RWD_VIDEO_CALL", 0);

                PlayerPrefs.SetInt("TOTAL_SPIN", PlayerPrefs.GetInt("TOTAL_SPIN") + 1);

                PlayerPrefs.SetInt("ENABLE_TIME", 150);

                StartCoroutine(Enable_Delay());

            }

        }
    }
    /// <summary>
    /// Restarts itself once a second and lowers ENABLE_TIME by one each time; starting from 150, it
    /// reaches 0 after about 150 seconds.
    /// </summary>
    IEnumerator Enable_Delay()
    {
        yield return new WaitForSeconds(1);

        if (PlayerPrefs.GetInt("ENABLE_TIME") > 0)
        {
            PlayerPrefs.SetInt("ENABLE_TIME", PlayerPrefs.GetInt("ENABLE_TIME") - 1);
            StartCoroutine(Enable_Delay());
        }
        else
        {
            PlayerPrefs.SetInt("ENABLE_TIME", 0);
            StopCoroutine(Enable_Delay());
        }
    }

    public void BG_Play()
    {
        BG_Sound.volume = 0.7f;
        Playarea_BG.volume = 0;
    }

    public void BG_Stop()
    {
        BG_Sound.volume = 0;
    }

    /// <summary>
    /// The exclusive upper bound keeps the random index below Playarea_Clip.Length, so that array
    /// must not be empty when MUSIC is 0. Menu music is muted either way.
    /// </summary>
    public void PlayareaBG_Sound()
    {
        if(PlayerPrefs.GetInt("MUSIC")==0)
        {
            int x = Random.Range(0, Playarea_Clip.Length);

            Playarea_BG.clip = Playarea_Clip[x];

            Playarea_BG.Play();
            Playarea_BG.volume = 0.3f;
        }
        
        BG_Stop();
    }

    public void BT_CLICK_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            BT_Sound.Play();
        }
    }
    public void Alert_Open_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            BT_Sound_2.Play();
        }
    }
    public void BT_BUY_CLICK_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            BT_Buy_Sound.Play();
        }
    }
    public void LVL_Complete_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            LVL_Complete.Play();
        }
    }
    public void GameOver_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            GAME_OVER.Play();
        }
    }
    public void PointCollect_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            POINT_Collect_S.Play();
        }
    }

    public void Horn_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            Horn_S.Play();
        }
    }

    public void ClockAlert_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            Clock.Play();
        }
    }
}
