/*
 * Drives items and buffs through the player's stats. Items dropped on the player are used at once
 * and show their buffs on the BuffBar until they expire. GainBuff extends a buff of the same
 * amount and stacks one of another amount. Opponents' buffs stay off the player's bar, and energy
 * is clamped, with zero killing the sumo.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : GameTest
{
    private static void Drop(string p_item)
    {
        // The copy is placed under ContenuArena at the player's position, so the next step finds
        // it touching the player.
        GameObject a_item = Object.Instantiate(Scene.Prefab(p_item), GameObject.Find("ContenuArena").transform);
        a_item.transform.position = Player().transform.position;
    }

    /// <summary>
    /// Items lying in the arena and those used, by their pickup effects.
    /// </summary>
    private static int Seen()
    {
        // Used items are counted through their Pickup(Clone) effects, so an item counts whether it
        // still lies in the arena or has been picked up.
        return Object.FindObjectsOfType<Item_Collectible>().Length + Object.FindObjectsOfType<ParticleSystem>().Count(p => p.name == "Pickup(Clone)");
    }

    private static Transform Bar()
    {
        return GameObject.Find("BuffBar").transform;
    }

    [Fact]
    public void ItemsAreUsedOnTouchAndTheirBuffsShowOnTheBarUntilTheyExpire()
    {
        Do("click GamesManager NewGame", "wait 2");
        Player().Stats.Energie = 40;
        Drop("Ramen");
        Drop("Speed");
        Do("wait 0.05");

        // The Speed item takes the base speed of 10 to 40, and the bar's first entry shows its
        // +30.
        Assert.InRange(Player().Stats.Energie, 64, 65);
        Assert.Equal(40, Player().Stats.Speed);
        Assert.Equal("+30", Bar().GetChild(0).GetComponentInChildren<Text>().text);
        Assert.Empty(Object.FindObjectsOfType<Item_Collectible>());

        Drop("Shield");
        Drop("Power");
        Do("wait 0.05");
        // The player is moved to y = 350 and ten seconds pass, long enough for the +30 speed buff
        // to expire while the +2 and +5 entries remain.
        Player().transform.localPosition = new Vector3(0, 350, 0);
        Do("wait 10");

        Assert.Equal(10, Player().Stats.Speed);
        Assert.Equal(6, Player().Stats.Resistance);
        Assert.Equal(20, Player().Stats.ReboundForce);
        Assert.Equal(new[] { "+2", "+5" }, new[] { 0, 1 }.Select(i => Bar().GetChild(i).GetComponentInChildren<Text>().text));
        // More than the four items dropped here must be seen, so the arena must have dropped at
        // least one more during the ten seconds.
        Assert.True(Seen() > 4, "an item dropped and was used");
    }

    [Fact]
    public void ABuffOfTheSameAmountExtendsAndAnotherAmountStacks()
    {
        Do("click GamesManager NewGame", "wait 2");
        SumoStats a_stats = Player().Stats;

        Assert.True(a_stats.GainBuff(BuffTypes.SPEED, 5, 1));
        Assert.False(a_stats.GainBuff(BuffTypes.SPEED, 5, 1));
        Assert.True(a_stats.GainBuff(BuffTypes.SPEED, 3, 1));
        // The second +5 returned false and only extended the first, so 10 + 5 + 3 = 18.
        Assert.Equal(18, a_stats.Speed);

        Do("wait 1.5");
        // By 1.5 s the +3 has run out while the extended +5 still holds, and by 2.5 s both are
        // gone.
        Assert.Equal(15, a_stats.Speed);
        Do("wait 1");
        Assert.Equal(10, a_stats.Speed);
    }

    [Fact]
    public void AnOpponentsBuffLeavesThePlayersBarAlone()
    {
        Do("click GamesManager NewGame", "wait 2");
        Drop("Power");
        Do("wait 0.05");
        Object.FindObjectOfType<Control_AI>().GetComponent<SumoStats>().GainBuff(BuffTypes.SPEED, 5, 1);

        Do("wait 2");
        // Only the player's Power buff is on the bar, and the opponent's speed buff adds no entry.
        Assert.Equal(1, Bar().childCount);
    }

    [Fact]
    public void EnergyStaysWithinItsMaximumAndRunningOutKills()
    {
        Do("click GamesManager NewGame", "wait 2");
        SumoStats a_stats = Player().Stats;

        a_stats.Energie = 1000;
        // Values above the maximum are clamped to EnergieMax, and negative values to 0.
        Assert.Equal(a_stats.EnergieMax, a_stats.Energie);
        a_stats.Energie = -5;
        Assert.Equal(0, a_stats.Energie);
        Assert.False(Player().IsAlive);
    }
}
