/*
 * Runs one shared music player and one sound-effect player, with volumes stored in PlayerPrefs. On
 * wake it registers itself as the shared instance, applies the stored volumes and starts a random
 * track. UpdateVolumes seeds both keys at 0.75 when absent and stops a player whose volume is
 * zero. If music is allowed but not playing, it restarts from the first listed track. PlayTrack
 * and PlayRandomMusicTrack record the list index of the track they play, so PlayNextTrack
 * continues in list order from there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{

    AudioSource m_source;

    public static AudioManager Instance;

    [SerializeField, Header("Sounds")]
    private AudioSource m_soundPlayer;

    [SerializeField]
    private AudioClip m_buttonClick;

    [SerializeField, Header("Music")]
    private List<AudioClip> m_musics;
    private int m_lastPlayedTrack = 0;//Use to play next music

    private void Awake()
    {
        // The first AudioManager to wake becomes Instance; a later one destroys its own component.
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }

        m_source = GetComponent<AudioSource>();
        UpdateVolumes();
        // When music volume is above zero, this replaces the first track that UpdateVolumes may
        // just have started with a random one.
        PlayRandomMusicTrack();
    }

    public void UpdateVolumes()
    {
        if(!PlayerPrefs.HasKey("VolumeMusic"))
        {
            PlayerPrefs.SetFloat("VolumeMusic", 0.75f);
        }
        if (!PlayerPrefs.HasKey("VolumeSound"))
        {
            PlayerPrefs.SetFloat("VolumeSound", 0.75f);
        }


        // A stored volume of exactly 0 stops the music rather than letting it play silently.
        if(PlayerPrefs.GetFloat("VolumeMusic") == 0)
        {
            m_source.volume = 0;
            m_source.Stop();
        }
        else
        {
            if(!m_source.isPlaying)
            {
                m_source.Stop();
                PlayTrack(m_musics[0]);
            }
            
            m_source.volume = PlayerPrefs.GetFloat("VolumeMusic");
        }

        //Sound
        if (PlayerPrefs.GetFloat("VolumeSound") == 0)
        {
            m_soundPlayer.volume = 0;
            m_soundPlayer.Stop();
        }
        else
        {
            if (!m_soundPlayer.isPlaying)
            {
                m_soundPlayer.Stop();
            }
            m_soundPlayer.volume = PlayerPrefs.GetFloat("VolumeSound");
        }


    }

    public void PlayRandomMusicTrack()
    {
        if(m_musics.Count == 0)
        {
            return;
        }

        m_source.Stop();
        // The int overload excludes the upper bound, so with 4 tracks the index is 0 to 3.
        int musicIndex = UnityEngine.Random.Range(0, m_musics.Count);

        m_source.clip = m_musics[musicIndex];
        m_source.Play();
        m_lastPlayedTrack = musicIndex;
    }

    public void PlayTrack(AudioClip p_clip)
    {
        // A track of the list is remembered, so the next track follows it.
        if (m_musics.Contains(p_clip))
        {
            m_lastPlayedTrack = m_musics.IndexOf(p_clip);
        }
        m_source.Stop();
        m_source.clip = p_clip;
        m_source.Play();
    }

    /// <summary>
    /// Plays the track after the last one played, wrapping to the first.
    /// </summary>
    public void PlayNextTrack()
    {
        // With 3 tracks and last index 2, (2 + 1) % 3 gives 0, the first track.
        PlayTrack(m_musics[(m_lastPlayedTrack + 1) % m_musics.Count]);
    }

    public void PlaySound(AudioClip p_clip)
    {
        m_soundPlayer.PlayOneShot(p_clip);
    }

    public void PlayButtonClick()
    {
        m_soundPlayer.PlayOneShot(m_buttonClick);
    }
}
