using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    [Fact]
    public void TheLeaderboardReportsTheScoreOfTheGameAndLoadsItBack()
    {
        Do("click GamesManager NewGame", "wait 15");
        Player().Stats.Energie = 0;
        Do("wait 4");
        int a_score = GamesManager.Game.Score();
        Assert.True(a_score > 0);

        Do("click ViewManager GoToView 5", "wait 0.1");

        Assert.EndsWith("Reported score successfully", Text("Debugger"));
        Assert.Contains("Received 1 scores", m_log.ToString());
        Assert.Contains("wave_record: 1 " + a_score, m_log.ToString());
    }
}
