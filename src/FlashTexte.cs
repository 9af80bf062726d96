/*
 * Pulses a label between two colors using unscaled time, so it keeps flashing while timeScale is
 * zero. It restores the start color when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashTexte : MonoBehaviour
{
    [SerializeField]
    private Text m_loadingText;
    [SerializeField]
    private Color start;
    [SerializeField]
    private Color colorTo;
    [SerializeField]
    private float m_speed = 1;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // PingPong sweeps 0 to 1 and back, each half taking m_speed seconds.
        m_loadingText.color = Color.Lerp(start, colorTo, Mathf.PingPong(Time.unscaledTime / m_speed, 1));
    }

    private void OnDisable()
    {
        m_loadingText.color = start;
    }
}
