/*
 * Checks the team mode end to end by driving the menus with Do commands, then killing chosen sumos
 * and reading the on-screen texts and saved PlayerPrefs. StartTeams picks the mode and may change
 * its victories option before NewGame. Team finds the sumos of one team each time it is called, so
 * every lookup reflects the scene at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TeamModeTests : GameTest
{
    /// <summary>
    /// Picks the team mode with its victories option stepped by p_victorySteps, and plays.
    /// </summary>
    private void StartTeams(int p_victorySteps)
    {
        Do("set ModeSelect 1", "click ModeSelect ChangeMode ModeSelect");
        for (int i = 0; i > p_victorySteps; i--)
        {
            Do("click \"Option 1\" PreviousValue");
        }
        Do("click GamesManager NewGame", "wait 2");
    }

    private static SumoController[] Team(TagTeam.Teams p_team)
    {
        // Only objects carrying Control_AITeam are searched, so the player sumo is reached through
        // Player() instead.
        return Object.FindObjectsOfType<Control_AITeam>().Where(a => a.GetComponent<TagTeam>().Team == p_team).Select(a => a.GetComponent<SumoController>()).ToArray();
    }

    [Fact]
    public void TheLastTeamStandingWinsAndTheGameEndsAtTheVictoriesNeeded()
    {
        // One step back leaves one victory needed, as the "1 of 1" end score shows.
        StartTeams(-1);

        Assert.Single(Team(TagTeam.Teams.RED));
        Assert.Equal(2, Team(TagTeam.Teams.GREEN).Length);
        Assert.Equal("<color=blue>0</color> vs <color=green>0</color>", Text("Teams"));

        foreach (SumoController a_enemy in Team(TagTeam.Teams.GREEN))
        {
            a_enemy.Die();
        }
        // The wait gives the game time to close the round and show the GameOver screen.
        Do("wait 2");

        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Equal("Victory!", Text("Result"));
        Assert.Equal("Rounds won: 1 of 1", Text("EndScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("TeamplayMode_nbGame"));
        Assert.Equal(1, PlayerPrefs.GetInt("TeamplayMode_nbVictory"));
        Assert.Equal("Victories: 1 (100%)", GamesManager.Game.RecordName + " " + GamesManager.Game.GetRecord());
    }

    [Fact]
    public void ARoundEndsOnlyWhenOneTeamIsLeftAndTwoVictoriesNeedTwoRounds()
    {
        StartTeams(0);
        // Killing one of the two green sumos leaves a green one standing, so the round number must
        // not move.
        Team(TagTeam.Teams.GREEN)[0].Die();
        Do("wait 2");
        Assert.Equal("Round #1", Text("Round"));

        // Team is queried again rather than reusing the first array, so index 0 picks from the
        // sumos found at this point.
        Team(TagTeam.Teams.GREEN)[0].Die();
        Do("wait 2");
        Assert.Equal("Round #2", Text("Round"));
        Assert.Null(GameObject.Find("GameOver"));

        Do("wait 2");
        Assert.Equal("<color=blue>1</color> vs <color=green>0</color>", Text("Teams"));
        // Both red sumos, the player and its AI teammate, fall, so green takes this round and the
        // score evens at 1 vs 1.
        Player().Die();
        Team(TagTeam.Teams.RED)[0].Die();
        Do("wait 4");
        Assert.Equal("Round #3", Text("Round"));
        Assert.Equal("<color=blue>1</color> vs <color=green>1</color>", Text("Teams"));
        Assert.Null(GameObject.Find("GameOver"));
    }

    [Fact]
    public void ARemovalLeftFromTheLastRoundDoesNotEndTheNextRoundWhileItSpawns()
    {
        StartTeams(0);
        // The array is taken once so both deaths hit the two original green sumos, 0.05 s apart.
        SumoController[] a_enemies = Team(TagTeam.Teams.GREEN);
        a_enemies[0].Die();
        Do("wait 0.05");
        a_enemies[1].Die();
        Do("wait 4");

        // Two quick deaths must count as a single won round: one round on the score and no game
        // over.
        Assert.Equal("Round #2", Text("Round"));
        Assert.Equal("<color=blue>1</color> vs <color=green>0</color>", Text("Teams"));
        Assert.Null(GameObject.Find("GameOver"));
    }

    [Fact]
    public void TheTeamsOptionSetsTheTeamsThatSpawn()
    {
        // Stepping the first option back before NewGame makes green, cyan and white spawn, each
        // with two sumos, beside the single red one.
        Do("set ModeSelect 1", "click ModeSelect ChangeMode ModeSelect", "click \"Option 0\" PreviousValue", "click GamesManager NewGame", "wait 3");

        foreach (TagTeam.Teams a_team in new[] { TagTeam.Teams.GREEN, TagTeam.Teams.CYAN, TagTeam.Teams.WHITE })
        {
            Assert.Equal(2, Team(a_team).Length);
        }
        Assert.Single(Team(TagTeam.Teams.RED));
    }
}
