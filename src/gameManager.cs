/*
 * Runs one gameplay scene. On load it reads the saved level number and progress from PlayerPrefs,
 * turns on the equipped player object and the matching level, points the camera at that player,
 * and applies the saved sound setting. UI buttons call the public methods to pause, resume, retry,
 * advance or return to the menu, and these change Time.timeScale and AudioListener.volume to
 * freeze and mute the game. Other scripts call levelComplete or levelFailed, which on Android show
 * an ad, open a result dialog after one second, and then freeze time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SWS;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.UI;

public class gameManager : MonoBehaviour
{
    public RCC_Camera rccCamera;
    /// <summary>
    /// LevelNumber is 1-based: Start turns on Levels[LevelNumber-1], so a saved 3 shows Levels[2].
    /// </summary>
    int LevelNumber;
    int LevelCompleted;
    public bool missionCompleted;
    public bool isGameOver;
    public bool IfLevelConsistTime;
    public bool IsTimeStart;
    public bool IsTimeLess;
    /// <summary>
    /// Static fields keep their values across scene loads, so Start resets both flags on every
    /// load.
    /// </summary>
    public static bool OpponentWheelRotate;
    public GameObject hud;
   
    public GameObject TimeUi;
    public GameObject timeAlarm;
   
    public bl_SceneLoader Loading;
    public AudioClip btnClickSound;
    public GameObject[] Levels;
    public GameObject[] Dialogs;
    public static bool IsGameStart;

    public GameObject[] Player;

    private navMove _opponentMove;

    public GameObject _startOpenentButton;
    public GameObject _startOpenentHintButton;

    // Use this for initialization

    private void Awake()
    {
        LevelCompleted = PlayerPrefs.GetInt("Level Completed");
          
          LevelNumber = PlayerPrefs.GetInt("Level Number");

    }
    void Start()
    {
        IsGameStart = true;
        OpponentWheelRotate = false;
        _startOpenentButton.SetActive(true);
        _startOpenentHintButton.SetActive(true);
        Debug.Log("Car Pair Selected: -->> " + PlayerPrefs.GetInt("EquipedItem"));
        // EquipedItem picks the player object. Its first child is the car the camera follows, and
        // its navMove is the opponent driven by startOponent and stopOponent.
        Player[PlayerPrefs.GetInt("EquipedItem")].SetActive(true);
        rccCamera.playerCar = Player[PlayerPrefs.GetInt("EquipedItem")].transform.GetChild(0);
        _opponentMove = Player[PlayerPrefs.GetInt("EquipedItem")].GetComponentInChildren<navMove>();
        foreach (GameObject Dialog in Dialogs)
        {
            // Dialogs may hold empty slots, so each one is checked before it is hidden.
            if(Dialog)
            Dialog.SetActive(false);
        }
        TimeUi.SetActive(false);
        // Time scale is global and stays at 0 or 0.01 after a pause or a result dialog. Retry does
        // not reset it, so it is restored here.
        Time.timeScale = 1f;

        Debug.Log("level num" + LevelNumber);

        Levels[LevelNumber-1].SetActive(true);

        // AudioListener.volume is global and the dialogs mute it. Only the values 1 and 0 change
        // it here.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 1f;
        }
        else if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 0f;
        }

    }
   
    public void buttonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GetComponent<AudioSource>().clip = btnClickSound;
            GetComponent<AudioSource>().Play();
        }

    }
    IEnumerator MissionFailed()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
          
            AdsManager.instance.showAd(adLocation.LevelComplete);
        }

        GameObject.Find("BGS").GetComponent<AudioSource>().Stop();
        hud.SetActive(false);
        Dialogs[3].SetActive(true);
        yield return new WaitForSeconds(1f);
       
        // WaitForSeconds runs on scaled time, so time is frozen only after the wait. Freezing it
        // earlier would mean the wait never ends.
        Time.timeScale = 0f;
        AudioListener.volume = 0f;
        IsGameStart = false;



    }
    IEnumerator MissionCompleted()
    {
        PlayerPrefs.SetInt("Cash", (PlayerPrefs.GetInt("Cash") + 500));
       
        if (Application.platform == RuntimePlatform.Android)
        {
            AdsManager.instance.showAd(adLocation.LevelComplete);
        }

        // Levels below 10 show dialog 1, and level 10 or higher shows dialog 2. Progress moves on
        // only when the furthest unlocked level is played: with LevelCompleted at 4, winning level
        // 4 saves 5, while replaying level 2 saves nothing.
        if (LevelNumber < 10)
        {

            if (LevelNumber == LevelCompleted)
            {
               PlayerPrefs.SetInt("Level Completed", (PlayerPrefs.GetInt("Level Completed") + 1));
            }
            yield return new WaitForSeconds(1f);
            Dialogs[1].SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(1f);
            Dialogs[2].SetActive(true);
        }
        
        AudioListener.volume = 0f;
        Time.timeScale = 0f;
        IsGameStart = false;
    }
    public void Next()
    {
        buttonClick();

        // The same scene is reloaded, and Awake reads the increased number there.
        PlayerPrefs.SetInt("Level Number", (PlayerPrefs.GetInt("Level Number") + 1));
        Loading.LoadLevel("TownRoad");
        Time.timeScale = 1f;
    }
    public void Retry()
    {
        buttonClick();
        if (Application.platform == RuntimePlatform.Android)
        {

            AdsManager.instance.showAd(adLocation.Restart);
        }
        // The opponent is stopped before the reload starts.
        _opponentMove.Stop();
        Loading.LoadLevel("TownRoad");
    }
    public void Resume()
    {
        buttonClick();
        Time.timeScale = 1f;
        Dialogs[0].SetActive(false);
        hud.SetActive(true);
        // Volume is restored only when the sound setting is 1.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 1f;
        }
    }
    public void Menu()
    {
        buttonClick();
       
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
    public void Pause()
    {
        buttonClick();
        if (Application.platform == RuntimePlatform.Android)
        {

            AdsManager.instance.showAd(adLocation.Pause);
        }
        Time.timeScale = 0.01f;
        AudioListener.volume = 0f;
        Dialogs[0].SetActive(true);
        hud.SetActive(false);
    }
    public void OpenUrl(string UrlToBeLoaded)
    {
        Application.OpenURL(UrlToBeLoaded);
    }

    public void startOponent()
    {
        // Both start buttons are hidden, so the opponent can be started only once from the UI.
        _opponentMove.StartMove();
        _startOpenentButton.SetActive(false);
        _startOpenentHintButton.SetActive(false);
        OpponentWheelRotate = true;
    }

    public void stopOponent()
    {
        _opponentMove.Stop();
    }

    public void levelComplete()
    {
        // The finish trigger fires once for each player collider that enters it; only the first
        // completes the level.
        if (missionCompleted) return;
        missionCompleted = true;
        StartCoroutine("MissionCompleted");
    }

    public void levelFailed()
    {
        // Unlike levelComplete, this has no guard, so each call starts its own coroutine.
        StartCoroutine(MissionFailed());
    }


   
}
