/*
 * Checks the opponents' targeting after a new game and a two-second start. Opponents close in on
 * the player, and within seven seconds at least one has spent energy or is gone. With no target,
 * an opponent turns to face the arena's centre. In the team mode, NearestSumo passes over sumos of
 * its own team.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AITests : GameTest
{
    [Fact]
    public void OpponentsComeForThePlayerAndAttackOnACooldown()
    {
        Do("click GamesManager NewGame", "wait 2");
        SumoController[] a_opponents = Opponents();
        float[] a_distances = a_opponents.Select(o => Vector3.Distance(o.transform.position, Player().transform.position)).ToArray();

        Do("wait 1");
        // The distances were read in the same order as a_opponents, so each opponent must be
        // nearer after one more second than it was at its own first reading.
        for (int i = 0; i != a_opponents.Length; i++)
        {
            Assert.True(Vector3.Distance(a_opponents[i].transform.position, Player().transform.position) < a_distances[i]);
        }

        Do("wait 6");
        // An opponent for which !o holds also passes, so one that has already been destroyed
        // counts as well as one below its maximum energy.
        Assert.Contains(a_opponents, o => !o || o.Stats.Energie < o.Stats.EnergieMax);
    }

    [Fact]
    public void WithoutATargetAnOpponentTurnsBackToTheCentre()
    {
        Do("click GamesManager NewGame", "wait 2");
        Control_AI a_opponent = Object.FindObjectOfType<Control_AI>();
        Player().Die();
        a_opponent.transform.localPosition = new Vector3(450, 0, 0);
        Object.FindObjectsOfType<Control_AI>().Where(a => a != a_opponent).ToList().ForEach(a => a.transform.localPosition = new Vector3(-450, 0, 0));

        Assert.Null(a_opponent.NearestSumo());
        Do("wait 0.1");
        // The opponent sits at (450, 0), so facing the origin gives transform.up = (-1, 0, 0),
        // compared to three decimals after 0.1 s.
        Assert.Equal(-1, a_opponent.transform.up.x, 3);
    }

    [Fact]
    public void ATeamOpponentSkipsItsOwnTeam()
    {
        // Index 1 of ModeSelect is the Teams mode, and the lookups take exactly one RED AI as the
        // player's teammate.
        Do("set ModeSelect 1", "click ModeSelect ChangeMode ModeSelect", "click GamesManager NewGame", "wait 2");
        Control_AITeam a_teammate = Object.FindObjectsOfType<Control_AITeam>().Single(a => a.GetComponent<TagTeam>().Team == TagTeam.Teams.RED);
        Control_AITeam a_enemy = Object.FindObjectsOfType<Control_AITeam>().First(a => a.GetComponent<TagTeam>().Team == TagTeam.Teams.GREEN);
        Player().transform.localPosition = new Vector3(50, 0, 0);
        a_teammate.transform.localPosition = Vector3.zero;
        a_enemy.transform.localPosition = new Vector3(-150, 0, 0);

        // The player is 50 from the teammate and the enemy is 150 away, yet the teammate picks the
        // enemy. Seen from the enemy, the teammate is 150 away and the player 200, so it picks the
        // teammate.
        Assert.Equal(a_enemy.transform, a_teammate.NearestSumo());
        Assert.Equal(a_teammate.transform, a_enemy.NearestSumo());
    }
}
