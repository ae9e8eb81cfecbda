/*
 * Starts the station scene with a chosen train and seeded level, distance and time prefs. It
 * checks that the door buttons copy the distance and time, play the passenger exit and load the
 * level.
 */
using UnityEngine;
using Xunit;

public class StationTests : GameTest
{
    /// <summary>
    /// loadlevel 4 is why both tests expect _Level4, and these prefs must be written before
    /// Host.Start.
    /// </summary>
    static DoorOut Station(int train)
    {
        PlayerPrefs.SetInt("SELECTED_TRAIN", train);
        PlayerPrefs.SetInt("loadlevel", 4);
        PlayerPrefs.SetString("Distance", "2.50");
        PlayerPrefs.SetString("Timetime", "120");
        Host.Start(Scenes.Station);
        return Find<DoorOut>();
    }

    [Fact]
    public void PassengerLeavesThenTheLevelLoads()
    {
        var station = Station(3);
        Assert.True(station.IronWheelTrain_3.activeSelf);
        Assert.False(station.DowntownTrain_1.activeSelf);
        // Opening the door copies Distance and Timetime into TempDistance and TempTime. The seated
        // passenger leaves at about four seconds, its message shows for two seconds, and the level
        // loads about one second after that.
        Do("OpenTheDoor");
        Assert.Equal("2.50", PlayerPrefs.GetString("TempDistance"));
        Assert.Equal("120", PlayerPrefs.GetString("TempTime"));
        Assert.False(station.Open_DoorButton.GetComponent<UnityEngine.UI.Image>().enabled);
        Wait(3.9f);
        Assert.True(station.SittingPass3_1.activeSelf);
        Wait(0.2f);
        Assert.False(station.SittingPass3_1.activeSelf);
        Assert.True(station.passangerOutMsg.activeSelf);
        Wait(2);
        Assert.False(station.passangerOutMsg.activeSelf);
        Assert.Equal(Scenes.Station, Scene);
        Wait(1.1f);
        Assert.Equal("_Level4", Scene);
        Assert.Equal(4, Pref("SELECTED_LEVEL"));
    }

    [Fact]
    public void DoorClosedLoadsTheLevel()
    {
        var station = Station(1);
        // Closing the door shows its message, and the level loads within 1.1 seconds.
        Do("DoorClosed");
        Assert.True(station.DoorCloseMsg.activeSelf);
        Wait(1.1f);
        Assert.Equal("_Level4", Scene);
    }
}
