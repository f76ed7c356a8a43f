// The game's four scenes, built in code as their scene files would be: each object with the name, tag
// and components that the scripts look for, joined as the scenes join them. Art is not needed: objects
// are plain and clips carry only their names.
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each build method runs inside Engine.Load while Engine.loading is true, so objects made active
/// here get Awake and OnEnable only after the whole scene exists, each top-level object first and
/// then its active children.
/// </summary>
public static class Scenes
{
    /// <summary>The build order: MainMenu at 0 and TownRoad at 2, as gameplayUIController's Menu and Retry expect.</summary>
    public static readonly (string name, System.Action build)[] InBuild =
        { ("MainMenu", MainMenu), ("Store", Store), ("TownRoad", TownRoad), ("LevelSelection", LevelSelection) };

    /// <summary>
    /// The parent is set before SetActive so that activeInHierarchy already follows the parent; an
    /// object built with active: false starts hidden, and its constructor adds it to Engine.objects
    /// like any other.
    /// </summary>
    static GameObject New(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// A clip is only a name, which Report prints after a source's playing or stopped state.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void MainMenu()
    {
        GameObject menu = New("MainMenuController");
        menu.AddComponent<AudioSource>().clip = Clip("click");
        var controller = menu.AddComponent<MainMenuController>();
        controller.MainMenu = New("MainMenu");
        controller.btnSound = New("Sound", controller.MainMenu).AddComponent<Toggle>();
        // Program's Click flips isOn for `MainMenuController.btnSound`; the stub Toggle calls this
        // listener only when the value really changes, starting from on.
        controller.btnSound.onValueChanged = _ => controller.ToggleSound();
        controller.ExitPanel = New("ExitPanel", active: false);
        New("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
    }

    static void Store()
    {
        var store = New("StoreManager").AddComponent<StoreManager>();
        // Panels that the store shows later start hidden, so Report prints them only once they
        // have been shown.
        store.videoIsNotReady = New("videoIsNotReady", active: false);
        store.doYouWantToSeeAd = New("doYouWantToSeeAd", active: false);
        store.videoButton = New("WatchVideo");
        store.buyButton = New("Buy");
        store.selectButton = New("Select");
        store.selectedButton = New("Selected", active: false);
        store.NECMessage = New("NotEnoughCash", active: false);
        store.ConfirmBuy = New("ConfirmBuy", active: false);
        store.nextButton = New("Next");
        store.previousButton = New("Previous");
        store.StoreCamera = New("StoreCamera").AddComponent<Camera>();
        // A non-zero position, so Report prints a position line for the camera; objects left at
        // zero print none.
        store.StoreCamera.transform.position = new Vector3(0, 5, -30);
        store.Loading = New("Loading").AddComponent<bl_SceneLoader>();
        // Items is 3, the same count as ModelSpecs below; the vehicles stand 10 apart on x, at 0,
        // 10 and 20, with prices 0, 1000 and 3000.
        store.Items = 3;
        store.ModelSpecs = new[] { Vehicle(60, 70, 50, 40, 0, 0), Vehicle(80, 85, 65, 60, 1000, 10), Vehicle(95, 100, 80, 90, 3000, 20) };
        store.PriceText = New("PriceText").AddComponent<Text>();
        store.totalCashText = New("totalCashText").AddComponent<Text>();
        // One Image per named bar, in this order; Report prints each as its fillAmount to two
        // places, starting at the stub's 1.00.
        store.specsSlider = new[] { "EngineRPM", "Speed", "Stability" }.Select(bar => New(bar).AddComponent<Image>()).ToArray();
        store.BtnClickSound = New("ClickSound").AddComponent<AudioSource>();
        store.BtnClickSound.clip = Clip("click");
        store.Play = New("Play").AddComponent<Button>();
    }

    static ModelCharacteristics Vehicle(float rpm, float speed, float stability, float brakes, int price, float x) =>
        new ModelCharacteristics { EngineRPM = rpm, Speed = speed, Stability = stability, Brakes = brakes, Price = price, itemPos = new Vector3(x, 0, 0) };

    static void LevelSelection()
    {
        GameObject manager = New("levelManager1");
        manager.AddComponent<AudioSource>();
        var levels = manager.AddComponent<levelManager1>();
        // Built with the RectTransform type, so the GameObject constructor gives it a
        // RectTransform in place of the plain transform; it is made directly, active and without a
        // parent.
        var strip = new GameObject("Buttons", typeof(RectTransform));
        levels.ButtonsTransform = strip.transform;
        levels.swapingSpeed = 1000;
        // Ten buttons, Level 1 to Level 10, all children of the strip; the next line starts every
        // one not interactable.
        levels.levelButton = Enumerable.Range(1, 10).Select(i => New("Level " + i, strip).AddComponent<Button>()).ToArray();
        foreach (Button button in levels.levelButton) button.interactable = false;
        levels.LevelsHint = Enumerable.Range(1, 10).Select(i => $"Level {i}: reach the finish line before the opponent").ToArray();
        GameObject next = New("NextBtn");
        next.AddComponent<CanvasGroup>();
        var flash = next.AddComponent<flasher>();
        flash.speed = 2;
        // Disabled, so Engine runs neither its Start nor its Update until it is enabled.
        flash.enabled = false;
        levels.NextBtn = next.AddComponent<Button>();
        levels.LevelHintTxt = New("LevelHintTxt").AddComponent<Text>();
        levels.Loading = New("Loading").AddComponent<bl_SceneLoader>();
        levels.btnClickSound = Clip("click");
        levels.backbuttonsound = Clip("back");
    }

    static void TownRoad()
    {
        GameObject manager = New("gameManager");
        manager.AddComponent<AudioSource>();
        var game = manager.AddComponent<gameManager>();
        game.btnClickSound = Clip("click");
        // Player(0), Player(1) and Player(2), each built inactive.
        game.Player = Enumerable.Range(0, 3).Select(Player).ToArray();
        // Ten levels, all hidden, each given a Finish child whose levelComplete points back to
        // this gameManager.
        game.Levels = Enumerable.Range(1, 10).Select(i => New("Level " + i, active: false)).ToArray();
        foreach (GameObject level in game.Levels)
        {
            GameObject finish = New("Finish", level);
            finish.AddComponent<Collider>();
            finish.AddComponent<levelComplete>().gameManager = game;
        }
        GameObject pause = New("PauseMenu");
        pause.AddComponent<AudioSource>().clip = Clip("pause");
        New("Resume", pause, active: false);
        // Dialogs keeps this order: pause menu, NextLevel, Final, Failed; only the pause menu has
        // an AudioSource.
        game.Dialogs = new[] { pause, New("NextLevel"), New("Final"), New("Failed") };
        game.hud = New("HUD");
        game.TimeUi = New("TimeUi");
        // A child of TimeUi, so hiding TimeUi hides it too.
        game.timeAlarm = New("timeAlarm", game.TimeUi);
        game._startOpenentButton = New("StartOpponent", active: false);
        game._startOpenentHintButton = New("StartOpponentHint", active: false);
        game.rccCamera = New("RCC Camera").AddComponent<RCC_Camera>();
        game.Loading = New("Loading").AddComponent<bl_SceneLoader>();
        GameObject music = New("BGS");
        // Tagged BGS so that GameObject.FindWithTag("BGS") finds it; Play is called at build, so
        // Report shows the music as playing from the first report.
        music.tag = "BGS";
        var bgs = music.AddComponent<AudioSource>();
        bgs.clip = Clip("music");
        bgs.Play();
        GameObject ui = New("gameplayUIController");
        ui.AddComponent<AudioSource>().clip = Clip("click");
        var dialogs = ui.AddComponent<menuManager1>();
        dialogs.MenuList = new[] { pause };
        dialogs.Hud = game.hud;
        var controller = ui.AddComponent<gameplayUIController>();
        controller.dialogManager = dialogs;
        controller.btnClickSound = Clip("click");
        controller.loading = New("LoadingScreen", active: false);
    }

    /// <summary>One per vehicle: the player's car first, then the opponent's car with its mover and wheels.</summary>
    static GameObject Player(int vehicle)
    {
        GameObject player = New("Player " + vehicle, active: false);
        GameObject car = New("PlayerCar", player);
        // The player's car is the one tagged Player; it and the opponent each carry a Collider.
        car.tag = "Player";
        car.AddComponent<Collider>();
        GameObject opponent = New("Opponent", player);
        opponent.AddComponent<Collider>();
        opponent.AddComponent<navMove>();
        // Four wheels under the opponent, each with a WheelRotate at speed 360.
        foreach (string wheel in new[] { "Wheel FL", "Wheel FR", "Wheel RL", "Wheel RR" }) New(wheel, opponent).AddComponent<WheelRotate>().speed = 360;
        return player;
    }
}
