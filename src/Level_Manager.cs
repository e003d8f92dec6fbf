/*
 * Sets up the level chosen by the saved LVL_NO when the scene starts. It switches on that level's
 * track object, then writes a time limit and a random coin reward into PlayArea's static fields
 * and picks the skybox. Odd levels use Sky[0] and even levels use Sky[1].
 */
using UnityEngine;

public class Level_Manager : MonoBehaviour
{

    public Material[] Sky;

    public GameObject[] Lvl_Track;

    public GameObject[] Lvl_Reset_Point;

    void Start()
    {
        LVL_Track_Enable();
    }

    void Update()
    {
        
    }

    void LVL_Track_Enable()
    {
        // LVL_NO is one-based, so it must be from 1 to Lvl_Track.Length; level 3 enables
        // Lvl_Track[2].
        int LVL_NO = PlayerPrefs.GetInt("LVL_NO");

        if (Lvl_Track[LVL_NO - 1] != null)
        {
            Lvl_Track[LVL_NO - 1].SetActive(true);
        }

        // Levels outside 1 to 10 leave the time, coins and skybox unchanged. PlayArea.Start also
        // writes timeLeft and LVL_Coin, so the final values depend on which Start runs last.
        if (LVL_NO == 1)
        {
            PlayArea.timeLeft = 120;
            // The integer Range excludes its upper bound, so level 1 pays from 250 to 299.
            PlayArea.LVL_Coin = UnityEngine.Random.Range(250, 300);
            RenderSettings.skybox = Sky[0];
        }
        if (LVL_NO == 2)
        {
            PlayArea.timeLeft = 240;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(370, 420);
            RenderSettings.skybox = Sky[1];
        }
        if (LVL_NO == 3)
        {
            PlayArea.timeLeft = 300;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(450, 530);
            RenderSettings.skybox = Sky[0];
        }
        if (LVL_NO == 4)
        {
            PlayArea.timeLeft = 320;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(550, 620);
            RenderSettings.skybox = Sky[1];
        }
        if (LVL_NO == 5)
        {
            PlayArea.timeLeft = 420;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(650, 750);
            RenderSettings.skybox = Sky[0];
        }
        if (LVL_NO == 6)
        {
            PlayArea.timeLeft = 500;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(800, 920);
            RenderSettings.skybox = Sky[1];
        }
        if (LVL_NO == 7)
        {
            PlayArea.timeLeft = 530;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(925, 1050);
            RenderSettings.skybox = Sky[0];
        }
        if (LVL_NO == 8)
        {
            PlayArea.timeLeft = 540;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(1100, 1300);
            RenderSettings.skybox = Sky[1];
        }
        if (LVL_NO == 9)
        {
            PlayArea.timeLeft = 550;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(1320, 1500);
            RenderSettings.skybox = Sky[0];
        }
        if (LVL_NO == 10)
        {
            PlayArea.timeLeft = 600;
            PlayArea.LVL_Coin = UnityEngine.Random.Range(1500, 1800);
            RenderSettings.skybox = Sky[1];
        }
    }
}
