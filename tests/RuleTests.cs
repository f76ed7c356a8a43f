/*
 * Checks the edge cases of the showroom, race wins, held keys, the level strip, level-select sound
 * and platforms other than Android. Each test, like those in JobTests, starts from the reset state
 * of GameTest.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Store_StaysPutAtTheEnds_AndSelectsOnlyAnOwnedVehicle()
    {
        Open("Store", ("EquipedItem", 0));
        var store = Get<StoreManager>();
        // Previous at index 0 keeps the index at 0.
        Do("StoreManager.Previous");
        Assert.Equal((0, false), (store.arrayIndex, Shown("Previous")));
        // Select on the unowned second vehicle leaves EquipedItem at 0 and Play hidden. Two more
        // Next presses stop at index 2.
        Do("StoreManager.Next", "StoreManager.Select");
        Assert.Equal((0, false, true), (PlayerPrefs.GetInt("EquipedItem"), Shown("Play"), Shown("Selected")));
        Do("StoreManager.Next", "StoreManager.Next");
        Assert.Equal((2, "3000", false), (store.arrayIndex, store.PriceText.text, Shown("Next")));
    }

    [Fact]
    public void Win_OnTheLastLevel_OnAReplayedLevel_AndNotByTheOpponent()
    {
        // On level 10 a win pays 0 + 500 and leaves Level Completed at 10, and Final is shown
        // instead of NextLevel.
        Open("TownRoad", ("Level Number", 10), ("Level Completed", 10));
        Do("levelComplete.OnTriggerEnter PlayerCar", "wait 1");
        Assert.Equal((500, 10, true, false), (PlayerPrefs.GetInt("Cash"), PlayerPrefs.GetInt("Level Completed"), Shown("Final"), Shown("NextLevel")));
        // Replaying level 2 with 5 completed pays 500 + 500 = 1000 and leaves Level Completed at
        // 5.
        PlayerPrefs.SetInt("Level Number", 2);
        PlayerPrefs.SetInt("Level Completed", 5);
        Open("TownRoad");
        Do("levelComplete.OnTriggerEnter PlayerCar", "wait 1");
        Assert.Equal((1000, 5, true), (PlayerPrefs.GetInt("Cash"), PlayerPrefs.GetInt("Level Completed"), Shown("NextLevel")));
        Open("TownRoad");
        // A trigger from the opponent pays nothing and shows no NextLevel.
        Do("levelComplete.OnTriggerEnter Opponent", "wait 1");
        Assert.Equal((1000, false), (PlayerPrefs.GetInt("Cash"), Shown("NextLevel")));
    }

    [Fact]
    public void EscapeHeldOverSeveralFrames_OpensThePauseOnlyOnce()
    {
        Open("TownRoad", ("Level Number", 1));
        // Escape stays held through Resume, so the pause menu must not reopen. One press opens the
        // pause only once.
        Engine.Hold(KeyCode.Escape, true);
        Do("wait 0.1", "gameManager.Resume", "wait 0.1");
        Engine.Hold(KeyCode.Escape, false);
        Assert.Equal((false, true), (Shown("PauseMenu"), Shown("HUD")));
    }

    [Fact]
    public void Strip_StopsOncePast850()
    {
        Open("LevelSelection");
        var strip = Object("Buttons").transform;
        // After 2 seconds the strip stops between 850 and 870. The range allows one last frame's
        // step past 850. Backward stops on the mirrored range.
        Do("levelManager1.Forward true", "wait 2");
        Assert.InRange(strip.localPosition.x, 850f, 870f);
        Do("levelManager1.Forward false", "levelManager1.Backward true", "wait 4");
        Assert.InRange(strip.localPosition.x, -870f, -850f);
    }

    [Fact]
    public void LevelSelect_WithSoundOff_UsesTheSceneAudioSource()
    {
        // With sound off, the single scene AudioSource still gets the "back" clip but does not
        // play it.
        Open("LevelSelection", ("Sound", 0));
        var audio = Object("levelManager1").GetComponents<AudioSource>();
        Do("levelManager1.levelSetting 1", "levelManager1.BackToMainMenu");
        Assert.Equal((1, false, "back", "Store"), (audio.Length, audio[0].isPlaying, audio[0].clip.name, Engine.scene));
    }

    [Fact]
    public void AnotherPlatform_TouchesNoAd()
    {
        // On WindowsPlayer, the same run that asks for ads on Android prints no "ads:" line.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.DoesNotContain("ads:", PlayThroughAds());
    }
}
