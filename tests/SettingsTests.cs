/*
 * Checks the settings. Volume sliders at zero mute the music and sounds and set their icons to
 * SoundOff. The track list plays in order and wraps around. A chosen language is saved and shown
 * in the texts, and before any language is saved the texts fall back as the last test sets out.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void VolumesAtZeroMuteAndTurnTheirIconsOff()
    {
        AudioSource a_music = Get<AudioSource>("AudioManager");
        AudioSource a_sounds = Get<AudioSource>("SoundPlayer");
        // Each slider value only takes effect through its icon's handler, which is given the
        // slider's name.
        Do("click ViewManager GoToView 2", "set \"Music Slider\" 0", "click MusicIcon SetVolumeChangeMusic \"Music Slider\"", "set SoundSlider 0", "click SoundIcon SetVolumeChangeSound SoundSlider");

        Assert.False(a_music.isPlaying);
        Assert.Equal(0, a_music.volume);
        Assert.Equal(0, a_sounds.volume);
        Assert.Equal("SoundOff", Get<Image>("MusicIcon").sprite.name);
        Assert.Equal("SoundOff", Get<Image>("SoundIcon").sprite.name);

        // Raising the music volume again restarts playback, from Track 1, with the SoundOn icon.
        Do("set \"Music Slider\" 0.5", "click MusicIcon SetVolumeChangeMusic \"Music Slider\"");
        Assert.Equal("Track 1", a_music.clip.name);
        Assert.True(a_music.isPlaying);
        Assert.Equal(0.5f, a_music.volume);
        Assert.Equal("SoundOn", Get<Image>("MusicIcon").sprite.name);
    }

    [Fact]
    public void TheNextTrackButtonPlaysTheTracksInTheOrderOfTheList()
    {
        AudioSource a_music = Get<AudioSource>("AudioManager");
        Do("click GamesManager NewGame");
        // Starting a game switches to Track 2, and PlayNextTrack then goes to Track 3 and wraps
        // back to Track 1.
        Assert.Equal("Track 2", a_music.clip.name);

        Do("click AudioManager PlayNextTrack");
        Assert.Equal("Track 3", a_music.clip.name);
        Do("click AudioManager PlayNextTrack");
        Assert.Equal("Track 1", a_music.clip.name);
        Assert.True(a_music.isPlaying);
    }

    [Fact]
    public void TheChosenLanguageShowsInEveryText()
    {
        Assert.Equal("Tap to play", Text("TapToPlay"));
        // Language index 0 gives the French texts, and the choice is saved under the Language key.
        Do("click ViewManager GoToView 2", "set Language 0", "click Language OnChangeValue", "click ViewManager GoToView 0");

        Assert.Equal("Touchez pour jouer", Text("TapToPlay"));
        Assert.Equal("Survivez aux vagues de lutteurs.", Text("Description"));
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));
    }

    [Fact]
    public void BeforeALanguageIsSavedLocalizedTextsUseEnglishAndLanguesTheFirstEntry()
    {
        Engine.Reset();
        // The scene is rebuilt without Load's 0.1 s wait, and no Language key is saved at this
        // point. Tap to play still shows in English, while Description shows the French text.
        Scene.Build(false);

        Assert.False(PlayerPrefs.HasKey("Language"));
        Assert.Equal("Tap to play", Text("TapToPlay"));
        Assert.Equal("Survivez aux vagues de lutteurs.", Text("Description"));
    }
}
