/*
 * Checks the services' flow. A finished wave game reports its score, and the leaderboard view
 * loads that score back. The store's two buttons each show an ad placement.
 */
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    [Fact]
    public void TheLeaderboardReportsTheScoreOfTheGameAndLoadsItBack()
    {
        // The view's first enable, at load, comes before sign-in answers.
        Assert.Contains("wave_record: 1 0", m_log.ToString());
        Do("click GamesManager NewGame", "wait 15");
        Player().Stats.Energie = 0;
        // The player runs out of energy after a 15-second game, and four seconds let the game end
        // and report the score.
        Do("wait 4");
        int a_score = GamesManager.Game.Score();
        Assert.True(a_score > 0);

        // The 0.1 s wait lets the leaderboard's next-frame replies arrive before the log is read.
        Do("click ViewManager GoToView 5", "wait 0.1");

        Assert.EndsWith("Reported score successfully", Text("Debugger"));
        Assert.Contains("Received 1 scores", m_log.ToString());
        Assert.Contains("wave_record: 1 " + a_score, m_log.ToString());
    }

    [Fact]
    public void TheStoreShowsAnAdAndARewardedVideo()
    {
        Do("click ViewManager GoToView 6", "click Store ShowAds", "click Store ShowRewardedVideo");

        Assert.Contains("Ad shown: video", m_log.ToString());
        Assert.Contains("Ad shown: rewardedVideo", m_log.ToString());
    }
}
