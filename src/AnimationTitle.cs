/*
 * Skips the title animation on re-enable: Unity runs Start after the first OnEnable, so only later
 * enables fire the AlreadyPlayed trigger.
 */
using UnityEngine;

public class AnimationTitle : MonoBehaviour
{
    private bool m_hasPlayed = false;

    // Use this for initialization
    void Start()
    {
        m_hasPlayed = true;
    }

    void OnEnable()
    {
        if (m_hasPlayed)
        {
            GetComponent<Animator>().SetTrigger("AlreadyPlayed");
        }
    }
}
