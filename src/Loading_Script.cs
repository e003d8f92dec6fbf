/*
 * Shows a loading percentage while the NEW_GamePlay scene loads in the background, and holds back
 * activation of that scene until the counter reaches 99.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading_Script : MonoBehaviour
{

    AsyncOperation async;
    public Image Fill_Bar;

    float counter = 0.0f;

    public Text Count_TXT;

    void Start()
    {
        Time.timeScale = 1;

        if(PlayerPrefs.GetInt("MUSIC")==0)
        {
            AudioListener.volume = 1;

            GameObject go = GameObject.Find("SOUND");

            if (go)
            {
                go.GetComponent<Sound_Manager>().BG_Play();
            }
        }

        PlayerPrefs.SetInt("CHK_HOME", 0);

        // The coroutine yields before it touches async, so the assignment below has already
        // happened by then.
        StartCoroutine(LoadNewScene());

        async = Application.LoadLevelAsync("NEW_GamePlay");
        async.allowSceneActivation = false;
    }

    void Update()
    {
        Count_TXT.text = "" + counter + "%";
        // Maps the 0–100 counter onto the 0–1 fill amount; a counter of 50 gives a half-filled
        // bar.
        Fill_Bar.fillAmount = counter / 100;
    }

    IEnumerator LoadNewScene()
    {
        // WaitForSeconds cannot resume before the next frame, so the counter rises about one step
        // per frame.
        yield return new WaitForSeconds(.003f);
        counter += 1;

        if (counter >= 99)
        {
            async.allowSceneActivation = true;

            StopCoroutine(LoadNewScene());
        }
        else
        {
            StartCoroutine(LoadNewScene());
        }
    }

}
