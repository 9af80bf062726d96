/*
 * Checks the player's controls. The joystick moves and turns the sumo, and the attack button
 * charges while held and dashes on release. Energy drains over time with the slider following it.
 * Mathematique.Angle measures angles clockwise from straight down.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void TheJoystickMovesAndTurnsTheSumoAndTheButtonChargesAndReleases()
    {
        Do("click GamesManager NewGame", "wait 2", "touch 1 0", "wait 0.5");

        Assert.True(Player().transform.localPosition.x > 10);
        // A touch at (1, 0) turns the sumo so that transform.up points along +x.
        Assert.Equal(1, Player().transform.up.x, 3);

        Do("touch 0 0", "wait 1");
        int a_energy = Player().Stats.Energie;
        Do("click AttackButton Pressed", "wait 1");
        Assert.False(Player().CanAttack());
        // While charging, the sumo cannot attack and spends no energy.
        Assert.Equal(a_energy, Player().Stats.Energie);

        float a_x = Player().transform.localPosition.x;
        Do("click AttackButton Release", "wait 0.2");
        Assert.True(Player().transform.localPosition.x > a_x + 20);
        // The release dashes the sumo more than 20 units along x and costs 9 to 10 energy.
        Assert.InRange(a_energy - Player().Stats.Energie, 9, 10);
    }

    [Fact]
    public void EnergyDrainsWhileTheSumoCanAttackAndTheBarFollowsIt()
    {
        Do("click GamesManager NewGame", "wait 2");
        int a_energy = Player().Stats.Energie;

        Do("wait 3");

        // Three seconds of waiting drain exactly 10 energy.
        Assert.Equal(a_energy - 10, Player().Stats.Energie);
        Assert.Equal(Player().Stats.Energie, Get<Slider>("Slider_Energie").value);
    }

    [Theory]
    [InlineData(1, -1, 45)]
    [InlineData(1, 1, 135)]
    [InlineData(-1, 1, 225)]
    [InlineData(-1, -1, 315)]
    public void AnglesRunClockwiseFromStraightDown(float p_x, float p_y, float p_angle)
    {
        // Straight down is 0, and angles grow toward +x: (1, -1) gives 45, (1, 1) gives 135, and
        // (-1, -1) gives 315.
        Assert.Equal(p_angle, Mathematique.Angle(new Vector2(p_x, p_y)), 3);
    }
}
