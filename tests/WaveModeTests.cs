using System.Linq;
using UnityEngine;
using Xunit;

public class WaveModeTests : GameTest
{
    [Fact]
    public void AWaveGameSpawnsOpponentsAndEndsOnTheGameOverScreen()
    {
        Do("set ModeSelect 0", "click ModeSelect ChangeMode ModeSelect", "click GamesManager NewGame", "wait 2");

        Assert.Equal(3, Object.FindObjectsOfType<Control_AI>().Length);
        Assert.Equal("Wave #1", Text("Wave"));

        Player().Stats.Energie = 0;
        Do("wait 4");

        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Null(GameObject.Find("InGame"));
        Assert.Equal(GamesManager.Game.EndScore(), Text("EndScore"));
        Assert.True(PlayerPrefs.HasKey("DefaultMode_Record"));
    }
}
