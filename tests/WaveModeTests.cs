/*
 * Checks the wave mode: spawning, scoring of kills and assists, wave bonuses, ending the game and
 * saving the record. Each test starts a wave game through the menu commands, then kills opponents
 * or sets the player's energy to 0 to end the game.
 */
using UnityEngine;
using Xunit;

public class WaveModeTests : GameTest
{
    private void StartWaves()
    {
        // Two seconds are enough for the first wave of three opponents to spawn.
        Do("set ModeSelect 0", "click ModeSelect ChangeMode ModeSelect", "click GamesManager NewGame", "wait 2");
    }

    [Fact]
    public void AWaveGameSpawnsOpponentsAndEndsOnTheGameOverScreen()
    {
        StartWaves();

        Assert.Equal(3, Opponents().Length);
        Assert.Equal("Wave #1", Text("Wave"));

        Opponents()[0].IsAttackedBy(Player());
        Opponents()[0].Die();
        Opponents()[1].IsAttackedBy(Player());
        // Zero energy ends the game.
        Player().Stats.Energie = 0;
        // Falls after the game is over: it scores nothing.
        Opponents()[1].Die();
        Do("wait 4");

        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Null(GameObject.Find("InGame"));
        // Only the first kill counts, so the score, the record and the experience earned all come
        // to 100.
        Assert.Equal("100", Text("EndScore"));
        Assert.Equal("Record: 100", Text("EndRecord"));
        Assert.Equal("+100 XP", Text("EarnedExperience"));
        Assert.Equal(100, PlayerPrefs.GetInt("Experience"));
    }

    [Fact]
    public void TheLastPlayerHitIsAKillAndAnEarlierOneAnAssist()
    {
        StartWaves();
        SumoController[] a_opponents = Opponents();

        a_opponents[0].IsAttackedBy(Player());
        a_opponents[0].Die();
        // A kill where the player was the last attacker is worth 100.
        Assert.Equal(100, GamesManager.Game.Score());

        a_opponents[1].IsAttackedBy(Player());
        a_opponents[1].IsAttackedBy(a_opponents[2]);
        // The player hit first but an opponent hit last, so this counts as an assist worth 50,
        // bringing the score to 150.
        a_opponents[1].Die();
        Assert.Equal(150, GamesManager.Game.Score());

        // A death the player never touched adds nothing.
        a_opponents[2].Die();
        Assert.Equal(150, GamesManager.Game.Score());
    }

    [Fact]
    public void ClearingAWaveGivesItsBonusAndBringsTheNextWave()
    {
        StartWaves();

        // No opponent was hit by the player, so the 100 points come from clearing the wave only.
        foreach (SumoController a_opponent in Opponents())
        {
            a_opponent.Die();
        }
        Do("wait 1.5");

        Assert.Equal("Wave #2", Text("Wave"));
        Assert.Equal(100, GamesManager.Game.Score());
        // The next wave needs two more seconds to spawn its three opponents.
        Do("wait 2");
        Assert.Equal(3, Opponents().Length);
    }

    [Fact]
    public void AGameThatEndsWhileAWaveSpawnsLetsTheNextGameSpawnItsFirstWave()
    {
        // Only 0.1 s passes, so the game ends while the first wave is still spawning.
        Do("set ModeSelect 0", "click ModeSelect ChangeMode ModeSelect", "click GamesManager NewGame", "wait 0.1");
        Player().Stats.Energie = 0;
        Do("wait 4");
        Assert.True(Opponents().Length < 3);

        Do("click GamesManager NewGame", "wait 2");

        // The next game must spawn its full first wave.
        Assert.Equal(3, Opponents().Length);
    }

    [Fact]
    public void TheRecordIsWrittenOnlyWhenBeaten()
    {
        // With a stored record of 50, a score of 0 must leave it as it is.
        PlayerPrefs.SetInt("DefaultMode_Record", 50);
        StartWaves();
        Player().Stats.Energie = 0;
        Do("wait 4");

        Assert.Equal(50, PlayerPrefs.GetInt("DefaultMode_Record"));
        Assert.Equal("Game over", Text("Result"));

        Do("click GamesManager NewGame", "wait 2");
        Opponents()[0].IsAttackedBy(Player());
        Opponents()[0].Die();
        Player().Stats.Energie = 0;
        Do("wait 4");

        // A score of 100 beats 50, so it is saved, and the result reads "Victory!".
        Assert.Equal(100, PlayerPrefs.GetInt("DefaultMode_Record"));
        Assert.Equal("Victory!", Text("Result"));
    }
}
