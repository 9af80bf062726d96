/*
 * Settings-screen handlers. At start, the saved music volume is restored into its slider. When
 * either slider moves, its value is saved to PlayerPrefs, this object's icon swaps between the
 * enabled and disabled sprites, and the AudioManager reapplies the volumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOption : MonoBehaviour
{
    [SerializeField] private Sprite m_enabled;
    [SerializeField] private Sprite m_disabled;

    private void Start()
    {
        // Only the music slider is restored here; the sound slider keeps whatever value the scene
        // gives it.
        if (PlayerPrefs.HasKey("VolumeMusic"))
        {
            GameObject.Find("Music Slider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("VolumeMusic");
        }
    }

    public void SetVolumeChangeMusic(Slider p_slider)
    {
        PlayerPrefs.SetFloat("VolumeMusic", p_slider.value);
        // Only an exact zero shows the disabled sprite; any other value, however small, shows the
        // enabled one.
        if (p_slider.value == 0)
            GetComponent<Image>().sprite = m_disabled;
        else
            GetComponent<Image>().sprite = m_enabled;
        AudioManager.Instance.UpdateVolumes();
    }
    public void SetVolumeChangeSound(Slider p_slider)
    {
        PlayerPrefs.SetFloat("VolumeSound", p_slider.value);
        if (p_slider.value == 0)
            GetComponent<Image>().sprite = m_disabled;
        else
            GetComponent<Image>().sprite = m_enabled;
        AudioManager.Instance.UpdateVolumes();
    }
}
