/*
 * Runs the menu screen. On Android it shows ads through AdsManager. It keeps a PlayerPrefs sound
 * flag in step with a UI toggle and the global AudioListener volume, and opens an exit panel when
 * Escape is pressed. Each button handler first plays a click sound, then loads a scene or opens a
 * web page.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MainMenuController : MonoBehaviour
{ 
    public Toggle btnSound;

    public GameObject MainMenu;
    public GameObject ExitPanel;

    public bool isback;

    private void Awake()
    {
         if(Application.platform==RuntimePlatform.Android)
        {
            AdsManager.instance.requestBanner();
            AdsManager.instance.showAd( adLocation.MainMenu);
        }
        // GetInt returns 0 for a missing key, so this block runs on first launch only; storing 1
        // afterwards skips it later, and seeding "Sound" as 1 makes Start turn audio on.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            AudioListener.volume = 1;
          
            PlayerPrefs.SetInt("Sound", 1);
            btnSound.isOn = true;
          
            PlayerPrefs.SetInt("First", 1);
        }
       
    }

    void Start()
    {
        // A stored value other than 1 or 0 matches neither branch, so volume and toggle are left
        // unchanged.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 1;
       
            btnSound.isOn = true;
       
        }

        else if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.volume = 0;
          
            btnSound.isOn = false;
            
        }
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            // isback keeps the panel from being reopened on every frame the key is held; ExitNo
            // clears it so Escape works again.
            if (!isback)
            {
                ExitPanel.SetActive(true);

                isback = true; return;
            }
        }
       
    }

    public void buttonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            // With sound off, a click that is still playing is cut off rather than left to finish.
            gameObject.GetComponent<AudioSource>().Stop();
        }

    }
    
    public void Play()
    {
        buttonClick();
        if(Application.platform == RuntimePlatform.Android)
        {
            AdsManager.instance.showAd( adLocation.Play);
        }
        // The load runs in the background, so this menu stays visible until the scene is ready.
        SceneManager.LoadSceneAsync("Store");

    }
    public void Rate()
    {
        buttonClick();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.chained.cars.impossible.tracks.racing");
    }
    public void More()
    {
        buttonClick();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
   
    public void Privacy()
    {
        buttonClick();
        Application.OpenURL("http://www.studio.example/privacy.html");
    }
    public void Game1()
    {
        buttonClick();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper.elitekiller");
    }
    public void Game2()
    {
        buttonClick();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper.killer.civilwar");
    }
    
    

    public void ToggleSound()
    {
        // Volume is restored before buttonClick, so the click is heard only when sound is switched
        // on.
        if (btnSound.isOn)
        {
            PlayerPrefs.SetInt("Sound",1);
            AudioListener.volume = 1;
            buttonClick();
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.volume = 0;
        }
    }

    public void ExitYes()
    {
        // Application.Quit is ignored in the Editor.
        Application.Quit();
    }

    public void ExitNo()
    {
        ExitPanel.SetActive(false);
        isback = false;
    }

}
