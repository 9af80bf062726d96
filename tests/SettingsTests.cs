using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void TheNextTrackButtonPlaysTheTracksInTheOrderOfTheList()
    {
        AudioSource a_music = Get<AudioSource>("AudioManager");
        Do("click GamesManager NewGame");
        Assert.Equal("Track 2", a_music.clip.name);

        Do("click AudioManager PlayNextTrack");
        Assert.Equal("Track 3", a_music.clip.name);
        Do("click AudioManager PlayNextTrack");
        Assert.Equal("Track 1", a_music.clip.name);
        Assert.True(a_music.isPlaying);
    }
}
