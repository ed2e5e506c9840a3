/*
 * Keeps one persistent scene switcher that hides the main game while another scene runs and
 * restores it on return. LoadScene logs the visit, stops ads and mutes the main listener before
 * loading. Every scene load then runs OnSceneLoaded a frame later. For build index 0 it
 * reactivates the main game and hands the previous scene's index to GameCtrl for a prize.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class SceneManagerCtrl : MonoBehaviour {

    public static SceneManagerCtrl instance;

    public GameObject mainGame;
    public AudioListener mainAudioListener;
    public int currentSceneBuildIndex;

    FunctionToCallDelegateVoid functionToCall;


    void Awake()
    {
        // The first instance subscribes to scene loads, and any later copy destroys its own
        // object.
        if (instance == null)
        {
            instance = this;
            SceneManager.sceneLoaded += OnSceneLoadedWrapper;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }




    public void LoadScene(string sceneName)
    {
        const string eventName = "Game";

        var eventData = new Dictionary<string, object>
         {
             { "Name", sceneName }
         };
        AnalyticsEvent.ScreenVisit(eventName, eventData);

        AppodealCtrl.instance.StopAds();


        if (mainGame)
        {
            // Unity expects a single active AudioListener, so the main game's listener is switched
            // off before the other scene loads.
            mainAudioListener.enabled = false;
        }
        SceneManager.LoadScene(sceneName);
    }

    public void LoadMainScene()
    {
        SceneManager.LoadSceneAsync(0);
    }


    void OnSceneLoadedWrapper(Scene scene, LoadSceneMode mode)
    {
        // The string has to match the coroutine's method name exactly.
        StartCoroutine("OnSceneLoaded");
    }


    IEnumerator OnSceneLoaded()
    {
        yield return new WaitForEndOfFrame();

        Scene scene = SceneManager.GetActiveScene();
        if (scene.buildIndex == 0) // MAIN SCENE
        {
            if (mainGame)
            {
                mainGame.SetActive(true);
                mainAudioListener.enabled = true;
            }

            if (GameCtrl.instance != null)
            {
                // currentSceneBuildIndex still holds the scene just left. Returning from build
                // index 3 passes 3 here, and only afterwards is the field set to 0.
                GameCtrl.instance.CollectPrizeFromMiniGame(currentSceneBuildIndex);
            }
        }
        else // MINIGAME SCENE
        {
            if (mainGame)
            {
                mainGame.SetActive(false);
            }

        }

        currentSceneBuildIndex = scene.buildIndex;

    }

}
