/*
 * Drives the game scene by scene through Open and Do and checks the saved prefs, shown objects,
 * audio and time scale after each step. Every test starts from the state the GameTest constructor
 * sets: empty PlayerPrefs, the Android platform, time scale 1 and volume 1. A test therefore
 * depends only on the values it saves itself. The printed output builds up over the whole test, so
 * each string from Open or Do also holds everything printed before it.
 */
using System.Linq;
using SWS;
using StartApp;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, through the scenes and the frames of the start.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void J01_SoundAtLaunch()
    {
        // With empty prefs, the first open of the menu must save First and Sound as 1 and turn the
        // sound on.
        Open("MainMenu");
        Assert.Equal((1, 1, 1f, true), (PlayerPrefs.GetInt("First"), PlayerPrefs.GetInt("Sound"), AudioListener.volume, Get<MainMenuController>().btnSound.isOn));
        // First is already 1 from the open above, so this reopen tests reading a saved Sound of 0,
        // then of 1.
        PlayerPrefs.SetInt("Sound", 0);
        Open("MainMenu");
        Assert.Equal((0f, false), (AudioListener.volume, Get<MainMenuController>().btnSound.isOn));
        PlayerPrefs.SetInt("Sound", 1);
        Open("MainMenu");
        Assert.Equal((1f, true), (AudioListener.volume, Get<MainMenuController>().btnSound.isOn));
    }

    [Fact]
    public void J02_SoundToggle()
    {
        // Sound starts at 0, so one toggle turns it on, and the click sound plays.
        Open("MainMenu", ("First", 1), ("Sound", 0));
        var click = Object("MainMenuController").GetComponent<AudioSource>();
        Do("MainMenuController.btnSound");
        Assert.Equal((1, 1f, true), (PlayerPrefs.GetInt("Sound"), AudioListener.volume, click.isPlaying));
        // The second toggle turns the sound off again, so the Rate press that follows must not
        // play the click.
        Do("MainMenuController.btnSound", "MainMenuController.Rate");
        Assert.Equal((0, 0f, false), (PlayerPrefs.GetInt("Sound"), AudioListener.volume, click.isPlaying));
    }

    [Fact]
    public void J03_Play()
    {
        Open("MainMenu");
        var click = Object("MainMenuController").GetComponent<AudioSource>();
        // The ad line comes from the Play press, and the press also loads the Store scene.
        Assert.Contains("ad asked for at Play", Do("MainMenuController.Play"));
        Assert.True(click.isPlaying);
        Assert.Equal("Store", Engine.scene);
    }

    [Fact]
    public void J04_Links()
    {
        string printed = Open("MainMenu") + Do("MainMenuController.Rate", "MainMenuController.More", "MainMenuController.Privacy",
            "MainMenuController.Game1", "MainMenuController.Game2");
        // Each of the five buttons must print a different "open " line, so a shared link brings
        // the distinct count below 5.
        Assert.Equal(5, printed.Split('\n').Where(line => line.StartsWith("open ")).Distinct().Count());
    }

    [Fact]
    public void J05_Exit()
    {
        Open("MainMenu");
        // The first Escape shows the exit panel and ExitNo hides it again. A second Escape must
        // show it once more.
        Do("key Escape");
        Assert.True(Shown("ExitPanel"));
        Do("MainMenuController.ExitNo");
        Assert.False(Shown("ExitPanel"));
        Do("key Escape");
        Assert.True(Shown("ExitPanel"));
        Do("MainMenuController.ExitYes");
        // quitAsked is cleared by the GameTest constructor, so only ExitYes can have set it.
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void J06_Ads()
    {
        // Android is set in the GameTest constructor, so the run asks for ads at each place in the
        // list.
        string printed = PlayThroughAds();
        Assert.Contains("ads: banner asked for", printed);
        foreach (string at in new[] { "MainMenu", "Play", "LevelSelection", "Pause", "Restart", "LevelComplete" })
            Assert.Contains("ads: ad asked for at " + at, printed);
    }

    [Fact]
    public void J07_ExitAd()
    {
        // The exit ad loads when the menu opens, so the first Escape shows it and does not quit.
        Assert.Contains("exit ad loaded", Open("MainMenu"));
        Assert.Contains("exit ad shown", Do("key Escape"));
        Assert.False(Application.quitAsked);
        // With adLoaded cleared, the next Escape quits at once.
        StartAppWrapper.adLoaded = false;
        Do("key Escape");
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void J08_ShowroomOpens()
    {
        // The time scale is set to 0 before the showroom opens, to check that opening puts it back
        // to 1.
        Time.timeScale = 0;
        Open("Store", ("Cash", 1200));
        var store = Get<StoreManager>();
        // The first vehicle is marked as owned when the showroom opens and costs "0". Because it
        // is owned, Select is shown and Buy is not.
        Assert.Equal((1f, "1200", 1, "0"), (Time.timeScale, store.totalCashText.text, PlayerPrefs.GetInt("BuyItem_0"), store.PriceText.text));
        Assert.Equal((false, true, false), (Shown("Buy"), Shown("Select"), Shown("Play")));
        Assert.Equal((false, true), (Shown("Previous"), Shown("Next")));
    }

    [Fact]
    public void J09_Browse()
    {
        // Only the third vehicle is saved as owned, so the second one (1000, Buy) and the third
        // (3000, Select) take different branches.
        Open("Store", ("BuyItem_2", 1));
        Do("StoreManager.Next");
        Assert.Equal(("1000", true, false, true, true), (Get<StoreManager>().PriceText.text, Shown("Buy"), Shown("Select"), Shown("Previous"), Shown("Next")));
        Do("StoreManager.Next");
        // At the last index Next is hidden. Two Previous presses then return to index 0, where
        // Previous is hidden.
        Assert.Equal(("3000", false, true, false), (Get<StoreManager>().PriceText.text, Shown("Buy"), Shown("Select"), Shown("Next")));
        Do("StoreManager.Previous", "StoreManager.Previous");
        Assert.Equal(("0", false, true, false), (Get<StoreManager>().PriceText.text, Shown("Buy"), Shown("Select"), Shown("Previous")));
    }

    [Fact]
    public void J10_StatBarsAndCamera()
    {
        Open("Store");
        // The 3 seconds let the bars and the camera settle. The bars are checked within 0.02, and
        // the position is compared as Vector3's two-decimal string.
        Do("StoreManager.Next", "wait 3");
        var bars = Get<StoreManager>().specsSlider;
        Assert.Equal(0.80, bars[0].fillAmount, 0.02);
        Assert.Equal(0.85, bars[1].fillAmount, 0.02);
        Assert.Equal(0.65, bars[2].fillAmount, 0.02);
        Assert.Equal("(10.00, 1.00, -15.00)", Object("StoreCamera").transform.position.ToString());
    }

    /// <summary>Cash just under the price, then just at it.</summary>
    [Fact]
    public void J11_Buy()
    {
        // 999 is one short of the second vehicle's 1000. NotEnoughCash shows, and OKButton hides
        // it.
        Open("Store", ("Cash", 999));
        Do("StoreManager.Next", "StoreManager.Buy");
        Assert.Equal((true, false), (Shown("NotEnoughCash"), Shown("ConfirmBuy")));
        Do("StoreManager.OKButton");
        Assert.False(Shown("NotEnoughCash"));
        PlayerPrefs.SetInt("Cash", 1000);
        // At exactly 1000 the confirm dialog opens, so cash equal to the price is enough.
        Do("StoreManager.Buy");
        Assert.Equal((false, true), (Shown("NotEnoughCash"), Shown("ConfirmBuy")));
    }

    [Fact]
    public void J12_Confirm()
    {
        Open("Store", ("Cash", 1500));
        // Pressing No leaves the vehicle unowned and the cash at 1500.
        Do("StoreManager.Next", "StoreManager.Buy", "StoreManager.No");
        Assert.Equal((false, 0, 1500), (Shown("ConfirmBuy"), PlayerPrefs.GetInt("BuyItem_1"), PlayerPrefs.GetInt("Cash")));
        // Pressing Yes takes 1500 - 1000 = 500, saves BuyItem_1 and shows the new total. The
        // vehicle then offers Select instead of Buy.
        Do("StoreManager.Buy", "StoreManager.Yes");
        Assert.Equal((false, 1, 500, "500"), (Shown("ConfirmBuy"), PlayerPrefs.GetInt("BuyItem_1"), PlayerPrefs.GetInt("Cash"), Get<StoreManager>().totalCashText.text));
        Assert.Equal((false, true), (Shown("Buy"), Shown("Select")));
    }

    [Fact]
    public void J13_Select()
    {
        Open("Store", ("BuyItem_1", 1));
        // Selecting an owned vehicle saves its index as EquipedItem and swaps the Select button
        // for Play and Selected.
        Do("StoreManager.Next", "StoreManager.Select");
        Assert.Equal((1, true, true, false), (PlayerPrefs.GetInt("EquipedItem"), Shown("Play"), Shown("Selected"), Shown("Select")));
    }

    [Fact]
    public void J14_Leave()
    {
        Open("Store");
        // Proceed goes on to the level select, while Back, after a fresh open, returns to the
        // menu.
        Do("StoreManager.Proceed");
        Assert.Equal("LevelSelection", Engine.scene);
        Open("Store");
        Do("StoreManager.Back");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void J15_RewardedVideo()
    {
        Open("Store", ("Cash", 100));
        // One second after the video is asked for, the cash is still 100, so asking alone grants
        // no reward.
        Assert.Contains("rewarded video asked for", Do("StoreManager.WatchVideo", "wait 1"));
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void J16_LevelSelectOpens()
    {
        Open("LevelSelection");
        var levels = Get<levelManager1>();
        // With empty prefs, both level values start at 1. Only the first button is open, and Next
        // stays off until a level is chosen.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Level Number"), PlayerPrefs.GetInt("Level Completed")));
        Assert.Equal((true, false, false), (levels.levelButton[0].interactable, levels.levelButton[1].interactable, levels.NextBtn.interactable));
        // With 3 levels completed, buttons 0 to 2 are open and button 3 is still locked.
        PlayerPrefs.SetInt("Level Completed", 3);
        Open("LevelSelection");
        levels = Get<levelManager1>();
        Assert.Equal((true, false), (levels.levelButton[2].interactable, levels.levelButton[3].interactable));
    }

    [Fact]
    public void J17_ChooseALevel()
    {
        Open("LevelSelection", ("Level Completed", 3));
        // Choosing level 3 saves it and turns on Next and its flasher. The hint text uses index 2,
        // because the hint list starts at 0.
        Do("levelManager1.levelSetting 3");
        var levels = Get<levelManager1>();
        Assert.Equal((3, true, true), (PlayerPrefs.GetInt("Level Number"), levels.NextBtn.interactable, levels.NextBtn.GetComponent<flasher>().enabled));
        Assert.Equal(levels.LevelsHint[2], levels.LevelHintTxt.text);
    }

    [Fact]
    public void J18_SlideTheStrip()
    {
        Open("LevelSelection");
        var strip = Object("Buttons").transform;
        // Forward true moves the strip right. Forward false stops it, so its x stays the same.
        // Backward then moves it left.
        Do("levelManager1.Forward true", "wait 0.2");
        float right = strip.localPosition.x;
        Assert.True(right > 0);
        Do("levelManager1.Forward false", "wait 0.2");
        Assert.Equal(right, strip.localPosition.x);
        Do("levelManager1.Backward true", "wait 0.2");
        Assert.True(strip.localPosition.x < right);
    }

    [Fact]
    public void J19_Back()
    {
        Open("LevelSelection", ("Sound", 1));
        // With sound on, both Escape and BackToMainMenu lead to the Store scene, and
        // BackToMainMenu also plays the clip named "back".
        Do("key Escape");
        Assert.Equal("Store", Engine.scene);
        Open("LevelSelection");
        var audio = Object("levelManager1").GetComponent<AudioSource>();
        Do("levelManager1.BackToMainMenu");
        Assert.Equal(("Store", "back", true), (Engine.scene, audio.clip.name, audio.isPlaying));
    }

    [Fact]
    public void J20_StartTheRace()
    {
        Open("LevelSelection");
        // Choosing level 1 and pressing Next loads the race scene with the Level 1 object shown.
        Do("levelManager1.levelSetting 1", "levelManager1.Next");
        Assert.Equal("TownRoad", Engine.scene);
        Assert.True(Shown("Level 1"));
    }

    [Fact]
    public void J21_Flasher()
    {
        Open("LevelSelection");
        var next = Object("NextBtn");
        var group = next.GetComponent<CanvasGroup>();
        // A sprite, a mesh renderer and a light are added to NextBtn so that each kind of target
        // the flasher colours is present.
        var (sprite, mesh, light) = (next.AddComponent<SpriteRenderer>(), next.AddComponent<MeshRenderer>(), next.AddComponent<Light>());
        Do("wait 0.2");
        // Before any level is chosen, Next is not flashing and its alpha stays at 1.
        Assert.Equal(1f, group.alpha);
        Do("levelManager1.levelSetting 1", "wait 0.1");
        float alpha = group.alpha;
        Do("wait 0.1");
        Assert.NotEqual(alpha, group.alpha);
        // Alpha moves between 0.4 and 1, so t maps it onto 0 to 1. For example, alpha 0.7 gives t
        // = 0.5. The colours are compared as strings so the floats round alike.
        float t = (group.alpha - 0.4f) / 0.6f;
        Assert.InRange(t, 0f, 1f);
        Assert.Equal(Color.Lerp(Color.grey, Color.yellow, t).ToString(), sprite.material.color.ToString());
        Assert.Equal(Color.Lerp(Color.red, Color.yellow, t).ToString(), mesh.material.color.ToString());
        Assert.Equal(Color.Lerp(Color.red, Color.yellow, t).ToString(), light.color.ToString());
        // At time scale 0 the alpha does not change, so the flasher runs on scaled time.
        Time.timeScale = 0;
        alpha = group.alpha;
        Do("wait 0.2");
        Assert.Equal(alpha, group.alpha);
    }

    [Fact]
    public void J22_RaceOpens()
    {
        // Time is stopped before the race opens, and opening must restart it. Sound 0 must leave
        // the volume at 0.
        Time.timeScale = 0;
        Open("TownRoad", ("EquipedItem", 1), ("Level Number", 3), ("Level Completed", 3), ("Sound", 0));
        var game = Get<gameManager>();
        // EquipedItem 1 shows only Player 1, and the camera follows that car's first child.
        Assert.Equal((false, true), (Shown("Player 0"), Shown("Player 1")));
        Assert.Same(game.Player[1].transform.GetChild(0), game.rccCamera.playerCar);
        Assert.All(game.Dialogs, dialog => Assert.False(dialog.activeSelf));
        Assert.Equal((false, 1f, 0f), (Shown("TimeUi"), Time.timeScale, AudioListener.volume));
        // Level Number 3 shows the Level 3 object and hides Level 1. The opponent's start button
        // and its hint wait to be pressed.
        Assert.Equal((false, true), (Shown("Level 1"), Shown("Level 3")));
        Assert.Equal((true, true), (Shown("StartOpponent"), Shown("StartOpponentHint")));
    }

    [Fact]
    public void J23_Opponent()
    {
        Open("TownRoad", ("Level Number", 1));
        var wheel = Object("Player 0").GetComponentInChildren<WheelRotate>().transform;
        var mover = Object("Player 0").GetComponentInChildren<navMove>();
        Do("wait 0.2");
        // The opponent's wheel does not turn until startOponent is called.
        Assert.Equal(0f, wheel.localEulerAngles.x);
        Do("gameManager.startOponent", "wait 0.2");
        // startOponent sets the mover moving, hides the start button and hint, and turns the
        // wheel. stopOponent stops the mover again.
        Assert.Equal((true, false, false), (mover.moving, Shown("StartOpponent"), Shown("StartOpponentHint")));
        Assert.True(wheel.localEulerAngles.x > 0);
        Do("gameManager.stopOponent");
        Assert.False(mover.moving);
    }

    [Fact]
    public void J24_Win()
    {
        Open("TownRoad", ("Level Number", 1), ("Level Completed", 1), ("Cash", 100), ("Sound", 1));
        // The trigger fires twice but pays only once: 100 + 500 = 600. Level Completed goes from 1
        // to 2.
        Do("levelComplete.OnTriggerEnter PlayerCar", "levelComplete.OnTriggerEnter PlayerCar");
        Assert.Equal((600, 2, false), (PlayerPrefs.GetInt("Cash"), PlayerPrefs.GetInt("Level Completed"), Shown("NextLevel")));
        // NextLevel appears only after a delay, and then time and volume drop to 0. Final stays
        // hidden because level 1 is not the last.
        Do("wait 1");
        Assert.Equal((true, false, 0f, 0f), (Shown("NextLevel"), Shown("Final"), Time.timeScale, AudioListener.volume));
    }

    [Fact]
    public void J25_Lose()
    {
        Open("TownRoad", ("Level Number", 1), ("Sound", 1));
        var music = Object("BGS").GetComponent<AudioSource>();
        // A loss stops the music, hides the HUD and shows Failed at once. Time and volume drop to
        // 0 only after the delay.
        Do("gameManager.levelFailed");
        Assert.Equal((false, false, true, 1f), (music.isPlaying, Shown("HUD"), Shown("Failed"), Time.timeScale));
        Do("wait 1");
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
    }

    [Fact]
    public void J26_PauseAndResume()
    {
        Open("TownRoad", ("Level Number", 1), ("Sound", 1));
        // gameManager.Pause sets the time scale to 0.01 rather than 0.
        Do("gameManager.Pause");
        Assert.Equal((true, false, 0.01f, 0f), (Shown("PauseMenu"), Shown("HUD"), Time.timeScale, AudioListener.volume));
        Do("gameManager.Resume");
        Assert.Equal((false, true, 1f, 1f), (Shown("PauseMenu"), Shown("HUD"), Time.timeScale, AudioListener.volume));
        // Resume sets the volume from Sound, so with Sound 0 it stays at 0.
        PlayerPrefs.SetInt("Sound", 0);
        Do("gameManager.Pause", "gameManager.Resume");
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void J27_AfterTheRace()
    {
        Open("TownRoad", ("Level Number", 1));
        var mover = Object("Player 0").GetComponentInChildren<navMove>();
        // Retry stops the opponent and reloads the scene, so a new navMove instance is found.
        Do("gameManager.startOponent", "gameManager.Retry");
        Assert.False(mover.moving);
        Assert.NotSame(mover, Object("Player 0").GetComponentInChildren<navMove>());
        // Next raises Level Number from 1 to 2 and swaps the shown level objects.
        Do("gameManager.Next");
        Assert.Equal((2, false, true), (PlayerPrefs.GetInt("Level Number"), Shown("Level 1"), Shown("Level 2")));
        Assert.Contains("open https://example.com/next", Do("gameManager.OpenUrl https://example.com/next"));
        // Menu puts a stopped time scale back to 1 before loading the menu.
        Time.timeScale = 0;
        Do("gameManager.Menu");
        Assert.Equal(("MainMenu", 1f), (Engine.scene, Time.timeScale));
    }

    [Fact]
    public void J28_BackKeyInTheRace()
    {
        Open("TownRoad", ("Level Number", 1));
        // Escape during the race opens the pause menu with Resume and hides the HUD. After Resume,
        // a second Escape opens it again.
        Do("key Escape");
        Assert.Equal((true, true, false), (Shown("PauseMenu"), Shown("Resume"), Shown("HUD")));
        Do("gameplayUIController.Resume", "key Escape");
        Assert.Equal((true, false), (Shown("PauseMenu"), Shown("HUD")));
    }

    [Fact]
    public void J29_PauseMenu()
    {
        Open("TownRoad", ("Level Number", 1), ("Sound", 1));
        var (music, pauseSound) = (Object("BGS").GetComponent<AudioSource>(), Object("PauseMenu").GetComponent<AudioSource>());
        // gameplayUIController.Pause stops the music, plays the pause sound and sets the time
        // scale to 0. Resume brings back the HUD, the music and time scale 1.
        Do("gameplayUIController.Pause");
        Assert.Equal((true, false, true, 0f), (Shown("PauseMenu"), music.isPlaying, pauseSound.isPlaying, Time.timeScale));
        Do("gameplayUIController.Resume");
        Assert.Equal((false, true, true, 1f), (Shown("PauseMenu"), Shown("HUD"), music.isPlaying, Time.timeScale));
        // Next saves level 2 and shows the loading screen. Retry reloads the race with Level 2
        // shown, because Level Number is saved.
        Do("gameplayUIController.Next");
        Assert.Equal((2, true), (PlayerPrefs.GetInt("Level Number"), Shown("LoadingScreen")));
        Do("gameplayUIController.Retry");
        Assert.Equal(("TownRoad", false, true), (Engine.scene, Shown("LoadingScreen"), Shown("Level 2")));
        Do("gameplayUIController.Menu");
        Assert.Equal("MainMenu", Engine.scene);
    }
}
