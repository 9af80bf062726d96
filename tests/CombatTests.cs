/*
 * Covers a hit between two sumos. The target is pushed away, the attacker recoils, and the hit is
 * recorded with energy moving from the target to the attacker. It also covers the two ways to die,
 * and how the attacker list keeps each attacker once and drops stale entries.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    private SumoController[] StartWaves()
    {
        Do("click GamesManager NewGame", "wait 2");
        return Opponents();
    }

    private static Vector2 Velocity(SumoController p_sumo)
    {
        return p_sumo.GetComponent<Rigidbody2D>().velocity;
    }

    [Fact]
    public void AHitPushesBothSumosRecordsTheAttackerAndMovesEnergy()
    {
        SumoController a_opponent = StartWaves()[0];
        Player().Stats.ReboundForce = 700;
        Player().Stats.Energie = 50;
        // Holding the attack button for one second charges the player before the opponent is
        // placed in its path.
        Do("click AttackButton Pressed", "wait 1");

        Player().transform.localPosition = Vector3.zero;
        // The opponent is 95 units straight above the player with no rotation, so after 0.02 s the
        // push lands on y: the opponent moves up and the player moves down.
        a_opponent.transform.localPosition = new Vector3(0, 95, 0);
        a_opponent.transform.rotation = Quaternion.identity;
        Do("wait 0.02");

        Assert.Equal(Player(), a_opponent.Attackers.Single().Attacker);
        Assert.True(Velocity(a_opponent).y > 1000);
        Assert.True(Velocity(Player()).y < -1000);
        Assert.InRange(a_opponent.Stats.Energie, 30, 35);
        Assert.Equal(52, Player().Stats.Energie);
    }

    [Fact]
    public void ASumoDiesOutOfEnergyOrOutOfTheRing()
    {
        SumoController[] a_opponents = StartWaves();

        a_opponents[0].Stats.Energie = 0;
        // Energy at zero should kill the first opponent, and x = 600 is expected to put the second
        // outside the ring, while the third is left alone as a control.
        a_opponents[1].transform.localPosition = new Vector3(600, 0, 0);
        Do("wait 0.02");

        Assert.False(a_opponents[0].IsAlive);
        Assert.False(a_opponents[1].IsAlive);
        Assert.True(a_opponents[2].IsAlive);
    }

    [Fact]
    public void AnAttackerIsKeptOnceAndForgottenAfterTheAssistLength()
    {
        SumoController[] a_opponents = StartWaves();

        a_opponents[0].IsAttackedBy(Player());
        a_opponents[0].IsAttackedBy(a_opponents[1]);
        Do("wait 2");
        a_opponents[0].IsAttackedBy(Player());
        // Hitting again moves the player behind opponent 1 rather than adding a second entry.
        Assert.Equal(new[] { a_opponents[1], Player() }, a_opponents[0].Attackers.Select(a => a.Attacker));

        Do("wait 1.5");
        // After 1.5 s more, opponent 1's entry is 3.5 s old and has gone, while the player's is
        // 1.5 s old and stays, so the assist length lies between the two.
        Assert.Equal(Player(), a_opponents[0].Attackers.Single().Attacker);
    }
}
