/*
 * Builds the multiplayer scene with a local and a remote player. Arrow keys move only the local
 * one, and the remote copy keeps its place with its sumo components disabled. Items spawn, and the
 * local player's death brings up the game-over screen. An item the local player picks up shows on
 * the BuffBar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests : GameTest
{
    [Fact]
    public void TheLocalPlayerMovesByArrowsRemoteCopiesLoseTheirControlsAndDeathEndsTheGame()
    {
        Load(true);
        GameObject a_local = GameObject.Find("LocalPlayer");
        GameObject a_remote = GameObject.Find("RemotePlayer");

        Do("key RightArrow down", "wait 1", "key RightArrow up");

        Assert.True(a_local.transform.localPosition.x > 10);
        // With its controls disabled, the remote player stays at x = 150 while the right arrow is
        // held.
        Assert.Equal(150, a_remote.transform.localPosition.x);
        Assert.Equal("ContenuArena", a_remote.transform.parent.name);
        Assert.All(new MonoBehaviour[] { a_remote.GetComponent<SumoController>(), a_remote.GetComponent<SumoStats>(), a_remote.GetComponent<Control_Player>() }, c => Assert.False(c.enabled));
        Assert.True(a_local.GetComponent<SumoController>().enabled);

        Do("wait 6");
        // After six more seconds, an item is either lying in the arena or has already been picked
        // up.
        Assert.True(Object.FindObjectsOfType<Item_Collectible>().Any() || Object.FindObjectsOfType<ParticleSystem>().Any(p => p.name == "Pickup(Clone)"));

        Do("wait 10");
        Assert.False(a_local.GetComponent<SumoController>().IsAlive);
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Equal("Game over", Text("Result"));
    }

    [Fact]
    public void AnItemTheLocalPlayerPicksUpShowsOnTheBuffBar()
    {
        Load(true);

        // The held arrow keys move the local player left and down for several seconds, onto an
        // item whose +2 buff then shows.
        Do("wait 3", "key LeftArrow down", "key DownArrow down", "wait 3", "key DownArrow up", "wait 5", "key LeftArrow up");

        Assert.Equal("+2", GameObject.Find("BuffBar").GetComponentInChildren<UnityEngine.UI.Text>().text);
    }
}
