/*
 * Runs a car store in which arrayIndex picks the current entry in ModelSpecs, and Next and
 * Previous move it within 0..Items-1 while updating the price and the buy, select and navigation
 * buttons. Ownership and money live in PlayerPrefs: "BuyItem_<index>" is 1 for an owned car,
 * "Cash" holds the balance and "EquipedItem" holds the chosen index. Buy only opens a dialog. Yes
 * makes the purchase, Select then equips the car and reveals Play, and Proceed loads the level
 * selection scene. Update eases the spec bars and the camera toward the current car every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ModelCharacteristics
{
    /// <summary>
    /// Stats are on a 0 to 100 scale, and Update divides them by 100 to fill the spec bars, so a
    /// Speed of 80 gives a bar target of 0.8.
    /// </summary>
    public float EngineRPM;
    public float Speed;
    public float Stability;
    public float Brakes;
    public int Price;
    /// <summary>
    /// World position of this car in the store scene; the store camera is eased toward a point in
    /// front of it.
    /// </summary>
    public Vector3 itemPos;
}

public class StoreManager : MonoBehaviour {

    public GameObject videoIsNotReady;
    public GameObject doYouWantToSeeAd;
    public GameObject videoButton;
    public GameObject buyButton;
    public GameObject selectButton;
    public GameObject selectedButton;
    public GameObject NECMessage;
    public GameObject ConfirmBuy;
    public GameObject nextButton;
    public GameObject previousButton;
    public Camera StoreCamera;
    public bl_SceneLoader Loading;
    /// <summary>
    /// Must hold at least Items entries, since arrayIndex runs up to Items - 1 and indexes this
    /// array directly.
    /// </summary>
    public ModelCharacteristics[] ModelSpecs;
    public bool isVideo;
    public int arrayIndex;
    public int ItemPrice;
    public int Items;
    public Vector3 cameraOffset = new Vector3(0, 1f, 0);
    public Text PriceText;
    public Text totalCashText;
    /// <summary>
    /// Needs at least three images, filled in Update from EngineRPM, Speed and Stability in that
    /// order.
    /// </summary>
    public Image[] specsSlider;
    public AudioSource BtnClickSound;
    public Button Play;
	// Use this for initialization
	void OnEnable () {

        if (Application.platform == RuntimePlatform.Android)
        {

        }

        isVideo = false;

        // Time.timeScale persists across scene loads; setting it to 1 keeps Time.deltaTime
        // non-zero so the easing in Update keeps moving.
        Time.timeScale = 1;
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();

        Debug.Log("--->>Total Cash: " + PlayerPrefs.GetInt("Cash"));
        // Car 0 is marked owned each time the store is enabled, so at least one car can be
        // selected.
        PlayerPrefs.SetInt("BuyItem_"+0, 1);
        Play.gameObject.SetActive(false);
        // The price is set only when arrayIndex lies in 0..Items-1, the range this loop visits.
        for (int i = 0; i < Items; i++)
        {

            if(i == arrayIndex)
            {
                PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                ItemPrice = ModelSpecs[arrayIndex].Price;
            }

        }



        // An owned car hides Buy and shows Select; for an unowned one the buttons keep the state
        // they have in the scene.
        if (PlayerPrefs.GetInt("BuyItem_" + arrayIndex) == 1)
        {
            if(PlayerPrefs.GetInt("EquipedItem") == arrayIndex)
            {
                buyButton.SetActive(false);
                selectButton.SetActive(true);

            }
            else
            {
                buyButton.SetActive(false);
                selectButton.SetActive(true);
            }
            

        }

        // Navigation buttons are hidden at the ends of the list: with Items = 5, index 4 hides
        // Next and index 0 hides Previous.
        if (arrayIndex == Items - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }

        if(arrayIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }
        
    }

    void Update()
    {
        // A Lerp with Time.deltaTime moves each bar by a frame-time fraction of the remaining gap,
        // so the bars ease toward their targets instead of jumping.
        specsSlider[0].fillAmount = Mathf.Lerp(specsSlider[0].fillAmount, ModelSpecs[arrayIndex].EngineRPM / 100, Time.deltaTime);
        specsSlider[1].fillAmount = Mathf.Lerp(specsSlider[1].fillAmount, ModelSpecs[arrayIndex].Speed / 100, Time.deltaTime);
        specsSlider[2].fillAmount = Mathf.Lerp(specsSlider[2].fillAmount, ModelSpecs[arrayIndex].Stability / 100, Time.deltaTime);
        // The target sits 15 units back from the car, against the camera's view direction, and is
        // raised by cameraOffset; the factor Time.deltaTime * 5 makes the camera close its gap
        // about five times faster than the bars.
        StoreCamera.transform.position = Vector3.Lerp(StoreCamera.transform.position, ModelSpecs[arrayIndex].itemPos + -StoreCamera.transform.forward * 15 + cameraOffset, Time.deltaTime * 5);
    }

    public void Next()
    {
        BtnSoundControl();
        Debug.Log("Next");
        // At the last car the index stays where it is, but the navigation buttons below are still
        // refreshed.
        if (arrayIndex < Items-1)
        {
            arrayIndex ++;

            for (int i = 0; i <= Items - 1; i++)
            {

                if (i == arrayIndex)
                {
                    // For the owned car that is also equipped, selectedButton and Play keep their
                    // current state; any other car resets them, so the player has to press Select
                    // again.
                    if (PlayerPrefs.GetInt("BuyItem_" + arrayIndex) == 1)
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        ItemPrice = ModelSpecs[arrayIndex].Price;
                        if (PlayerPrefs.GetInt("EquipedItem") == arrayIndex)
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);

                        }
                        else
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);
                            selectedButton.SetActive(false);
                            Play.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        ItemPrice = ModelSpecs[arrayIndex].Price;
                        buyButton.SetActive(true);
                        selectButton.SetActive(false);
                        selectedButton.SetActive(false);
                        Play.gameObject.SetActive(false);
                    }

                }

            }
        }

        if (arrayIndex == Items - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }

        if (arrayIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }
        
    }

    public void Previous()
    {
        BtnSoundControl();
        // Works like Next in the other direction, stopping at index 0, and sets the price and
        // buttons the same way.
        if (arrayIndex > 0)
        {
            arrayIndex--;
            for (int i = 0; i <= Items - 1; i++)
            {

                if (i == arrayIndex)
                {
                    if (PlayerPrefs.GetInt("BuyItem_" + arrayIndex) == 1)
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        ItemPrice = ModelSpecs[arrayIndex].Price;
                        if (PlayerPrefs.GetInt("EquipedItem") == arrayIndex)
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);

                        }
                        else
                        {
                            buyButton.SetActive(false);
                            selectButton.SetActive(true);
                            selectedButton.SetActive(false);
                            Play.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
                        ItemPrice = ModelSpecs[arrayIndex].Price;
                        buyButton.SetActive(true);
                        selectButton.SetActive(false);
                        selectedButton.SetActive(false);
                        Play.gameObject.SetActive(false);
                    }

                }

            }
        }

        if (arrayIndex == Items - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }

        if (arrayIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }
        
    }

    public void Buy()
    {
        BtnSoundControl();
        // Buy only checks funds: with Cash 500 and a Price of 300 the confirmation opens, while
        // with a Price of 600 NECMessage opens instead.
        if (PlayerPrefs.GetInt("Cash") >= ModelSpecs[arrayIndex].Price)
        {
            ConfirmBuy.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("Cash") < ModelSpecs[arrayIndex].Price)
        {
            NECMessage.SetActive(true);
        }
        
        
        
    }

    public void Select()
    {
        BtnSoundControl();
        // Only an owned car is written to EquipedItem and reveals the Play button.
        if (PlayerPrefs.GetInt("BuyItem_" + arrayIndex) == 1)
        {
            PlayerPrefs.SetInt("EquipedItem", arrayIndex);
            Debug.Log("Selected Car Pair--->> " + PlayerPrefs.GetInt("EquipedItem"));
            Play.gameObject.SetActive(true);
 
        }

        buyButton.SetActive(false);
        selectButton.SetActive(false);
        selectedButton.SetActive(true);
        
    }

    public void Proceed()
    {
        // On Android an ad is requested through AdsManager before the level selection scene starts
        // loading asynchronously.
        if (Application.platform == RuntimePlatform.Android)
        {
            AdsManager.instance.showAd(adLocation.LevelSelection);

        }

        SceneManager.LoadSceneAsync("LevelSelection");
    }

    public void OKButton()
    {
        BtnSoundControl();
        NECMessage.SetActive(false);
    }

    public void Yes()
    {
        BtnSoundControl();
        // Completes the purchase started by Buy: it marks the car owned, subtracts its price (Cash
        // 500 minus a Price of 300 leaves 200) and refreshes the label. Cash is not checked again
        // here; in this class ConfirmBuy is opened only by Buy, after its check.
        PriceText.text = ModelSpecs[arrayIndex].Price.ToString();
        PlayerPrefs.SetInt("BuyItem_" + arrayIndex, 1);
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - ModelSpecs[arrayIndex].Price);
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();
        buyButton.SetActive(false);
        selectButton.SetActive(true);
        selectedButton.SetActive(false);

        ConfirmBuy.SetActive(false);

        
    }

    public void No()
    {
        BtnSoundControl();
        ConfirmBuy.SetActive(false);
    }

    public void BtnSoundControl()
    {
        BtnClickSound.Play();
    }

    public void Back()
    {
       BtnSoundControl();

        if (Application.platform == RuntimePlatform.Android)
        {
        }

        SceneManager.LoadSceneAsync("MainMenu");
    }

    public void WatchVideo()
    {
        // Hands the rewarded video request to AdsManager.
        AdsManager.instance.RewaredVideoStatus();
    }

    private const string placementID = "rewardedVideo";
}
