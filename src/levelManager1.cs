/*
 * Drives the level selection screen. Awake gives "Level Number" and "Level Completed" a floor of
 * 1, because PlayerPrefs.GetInt returns 0 for a missing key, and Start then unlocks as many level
 * buttons as "Level Completed" says. Picking a level through levelSetting saves its number,
 * enables the flashing Next button and flags Update to show that level's hint, and Next then loads
 * TownRoad. Forward and Backward set flags that slide the button strip each frame, while Escape or
 * BackToMainMenu load the Store scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class levelManager1 : MonoBehaviour
{
    public Button[] levelButton;
    public string[] LevelsHint;
    public Button NextBtn;
    public Text LevelHintTxt;
    public bool IsLevelSelected;
    public bool IsSwapingFrwd;
    public bool IsSwapingBack;
    public bl_SceneLoader Loading;
    public AudioClip btnClickSound;
    public AudioClip backbuttonsound;
    private bool isback;
    public Transform ButtonsTransform;
    public float swapingSpeed;

    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
        if (PlayerPrefs.GetInt("Level Number") == 0)
        {
            PlayerPrefs.SetInt("Level Number", 1);
        }
        if (PlayerPrefs.GetInt("Level Completed") == 0)
        {
            PlayerPrefs.SetInt("Level Completed", 1);
        }
        Debug.Log("Levels Completed:--->> " + PlayerPrefs.GetInt("Level Completed"));
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            gameObject.AddComponent<AudioSource>();
        }
        this.LevelsUnlocking();
        this.NextBtn.interactable = false;
    }

    private void Update()
    {
        // While its flag is set, the strip moves swapingSpeed units per second, stopping once its
        // local x passes 850 on the right or -850 on the left.
        if (this.IsSwapingFrwd && this.ButtonsTransform.GetComponent<RectTransform>().localPosition.x < 850f)
        {
            this.ButtonsTransform.GetComponent<RectTransform>().Translate(Vector2.right * Time.deltaTime * this.swapingSpeed);
        }
        if (this.IsSwapingBack && this.ButtonsTransform.GetComponent<RectTransform>().localPosition.x > -850f)
        {
            this.ButtonsTransform.GetComponent<RectTransform>().Translate(Vector2.left * Time.deltaTime * this.swapingSpeed);
        }
        // isback keeps a held Escape key from starting the Store load on every frame.
        if (Input.GetKey(KeyCode.Escape) && !this.isback)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
            }
            Application.LoadLevel("Store");
            this.isback = true;
        }
        // The hint is written in the next Update that sees the flag, and LevelsHintSettings then
        // clears it.
        if (this.IsLevelSelected)
        {
            this.LevelsHintSettings();
            Debug.Log("IsLevelSelected" + this.LevelHintTxt.text);
        }
    }

    public void levelSetting(int levelNum)
    {
        this.buttonClick();
        if (Application.platform == RuntimePlatform.Android)
        {

        }
        PlayerPrefs.SetInt("Level Number", levelNum);
        this.NextBtn.interactable = true;
        // NextBtn must carry a flasher component; enabling it makes the button pulse once a level
        // is picked.
        this.NextBtn.GetComponent<flasher>().enabled = true;
        this.IsLevelSelected = true;
    }

    public void Next()
    {
        this.buttonClick();

        if (Application.platform == RuntimePlatform.Android)
        {
            AdsManager.instance.showAd(adLocation.Play);

        }

        Loading.LoadLevel("TownRoad");
    }
   
    private void LevelsUnlocking()
    {
        // With "Level Completed" at 3, buttons 0, 1 and 2 become interactable, so levelButton
        // needs at least that many entries.
        for (int i = 0; i < PlayerPrefs.GetInt("Level Completed"); i++)
        {
            this.levelButton[i].interactable = true;
        }
    }

    private void LevelsHintSettings()
    {
        // Level numbers start at 1, so level 1 reads LevelsHint[0].
        this.LevelHintTxt.text = this.LevelsHint[PlayerPrefs.GetInt("Level Number") - 1];
        this.IsLevelSelected = false;
    }

    public void buttonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            // The clip is swapped before playing because the same AudioSource also plays
            // backbuttonsound.
            GetComponent<AudioSource>().clip = this.btnClickSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = this.btnClickSound;
            GetComponent<AudioSource>().Stop();
        }
    }

    public void BackToMainMenu()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GetComponent<AudioSource>().clip = this.backbuttonsound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = this.backbuttonsound;
            GetComponent<AudioSource>().Stop();
        }

        if (Application.platform == RuntimePlatform.Android)
        {
        }

        SceneManager.LoadScene("Store");
    }

    public void Forward(bool IsForward)
    {
        // Sets the forward slide flag to the passed value, and Update does the movement.
        if (IsForward)
        {
            this.IsSwapingFrwd = true;
        }
        else
        {
            this.IsSwapingFrwd = false;
        }
    }

    public void Backward(bool IsBacward)
    {
        if (IsBacward)
        {
            this.IsSwapingBack = true;
        }
        else
        {
            this.IsSwapingBack = false;
        }
    }
}
