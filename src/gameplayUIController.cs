/*
 * Handles the in-game pause, resume, retry, menu and next-level buttons. Pause shows dialog 0
 * through menuManager1, stops the BGS-tagged background audio and freezes time. Resume hides the
 * dialog, restores time and replays the background audio when the "Sound" preference is 1. Retry
 * and Menu reset timeScale first, because it carries over into the loaded scene.
 */
using UnityEngine;
public class gameplayUIController : MonoBehaviour
{
    public menuManager1 dialogManager;
    public AudioClip btnClickSound;
    private bool isPause;
    public GameObject loading;

    private void Start()
    {
        this.isPause = false;
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held. isPause keeps the dialog from being
        // reopened each frame until Resume clears it.
        if (Input.GetKey(KeyCode.Escape) && !this.isPause)
        {
            this.dialogManager.LoadDialogBox(0);
            this.isPause = true;
        }
    }
   
    public void Next()
    {
        this.buttonClick();
        // Next advances the saved "Level Number" by one and shows the loading object; it loads no
        // scene itself.
        PlayerPrefs.SetInt("Level Number", PlayerPrefs.GetInt("Level Number") + 1);
        this.loading.SetActive(true);
    }

    public void Retry()
    {
        this.buttonClick();
        Time.timeScale = 1f;
        Application.LoadLevel(2);
    }

    public void Resume()
    {
        this.buttonClick();
        Time.timeScale = 1f;
        this.dialogManager.UnLoadDialogBox(0);
        // Clearing isPause lets Escape open the pause dialog again.
        this.isPause = false;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.FindWithTag("BGS").GetComponent<AudioSource>().Play();
        }
    }

    public void Menu()
    {
        this.buttonClick();
        Time.timeScale = 1f;
        Application.LoadLevel(0);
    }

    public void Pause()
    {
        this.buttonClick();
        this.dialogManager.LoadDialogBox(0);
        GameObject.FindWithTag("BGS").GetComponent<AudioSource>().Stop();
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.Find("PauseMenu").GetComponent<AudioSource>().Play();
        }
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("PauseMenu").GetComponent<AudioSource>().Stop();
        }
        Time.timeScale = 0f;
        Debug.Log("ads");
    }

    public void buttonClick()
    {
        // The click sound follows the "Sound" preference: a value of 1 plays it and any other
        // value stops it.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        else
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }
    }
}
