/*
 * Plays the door scene through the host and checks which train, passenger and buttons are shown as
 * the door opens, the passenger boards and the door closes, and then checks the pause menu. Each
 * test starts from the empty scene and cleared prefs that GameTest sets up, so the only prefs
 * present are the ones Door writes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardingTests : GameTest
{
    /// <summary>
    /// Prefs are written before Host.Start because the scene reads them as it loads: SELECTED_TRAIN
    /// picks the train shown, and loadlevel picks the level loaded after the door closes.
    /// </summary>
    static Dooropen Door(int train)
    {
        PlayerPrefs.SetInt("SELECTED_TRAIN", train);
        PlayerPrefs.SetInt("loadlevel", 3);
        PlayerPrefs.SetString("SOUND", "ON");
        Host.Start("_Door");
        return Find<Dooropen>();
    }

    [Fact]
    public void PassengerBoardsThenTheLevelLoads()
    {
        var door = Door(2);
        Assert.True(door.VictoriaTrain_2.activeSelf);
        Assert.False(door.DowntownTrain_1.activeSelf);
        Assert.False(door.Close_DoorButton.GetComponent<Image>().enabled);
        Do("OpenTheDoor");
        Assert.False(door.Open_DoorButton.GetComponent<Image>().enabled);
        Assert.True(door.PassangerBoard.activeSelf);
        Assert.True(door.womenwalk2.GetComponent<Animator>().enabled);
        // After 2.1 s the walker is replaced by the seated passenger, and the close button
        // appears.
        Wait(2.1f);
        Assert.False(door.womenwalk2.activeSelf);
        Assert.True(door.womenwalk2_sitting.activeSelf);
        Assert.True(door.Close_DoorButton.GetComponent<Image>().enabled);
        Assert.False(door.PassangerBoard.activeSelf);
        Do("DoorClosed");
        Assert.True(door.DoorClosing.activeSelf);
        Assert.False(door.Close_DoorButton.GetComponent<Image>().enabled);
        // The scene is still _Door 2.8 s after closing and is _Level3 by 3.1 s, with
        // SELECTED_LEVEL taken from loadlevel.
        Wait(2.8f);
        Assert.Equal("_Door", Scene);
        Wait(0.3f);
        Assert.Equal("_Level3", Scene);
        Assert.Equal(3, Pref("SELECTED_LEVEL"));
    }

    [Fact]
    public void AnUnknownTrainOpensNothing()
    {
        // Train 5 matches no train, so opening the door changes nothing, even after 3 s.
        var door = Door(5);
        Do("OpenTheDoor");
        Wait(3);
        Assert.True(door.Open_DoorButton.GetComponent<Image>().enabled);
        Assert.True(door.manwalk.activeSelf);
        Assert.False(door.Close_DoorButton.GetComponent<Image>().enabled);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndItsButtonsWork()
    {
        var door = Door(1);
        var soundButton = door._pauseSoundButton.GetComponent<RectTransform>();
        Do("PauseGame");
        Assert.True(door.PausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Do("PauseSoundButton");
        Assert.Equal("OFF", PlayerPrefs.GetString("SOUND"));
        // The sound button's x position marks its state: 200 while off, 140 while on.
        Assert.Equal(200f, soundButton.localPosition.x);
        Assert.True(door.sound_off.activeSelf && !door.sound_on.activeSelf);
        Do("PauseSoundButton");
        Assert.Equal("ON", PlayerPrefs.GetString("SOUND"));
        Assert.Equal(140f, soundButton.localPosition.x);
        Do("Continue_Door");
        Assert.False(door.PausePanel.activeSelf || AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
        Do("PauseGame");
        Do("Retry_Door");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        // Retry reloads the scene, so a new Dooropen instance is found.
        Assert.NotSame(door, Find<Dooropen>());
        Do("PauseGame");
        Do("Home_Door");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Main Menu", Scene);
    }
}
