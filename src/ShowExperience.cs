/*
 * Shows saved experience against SkillsManager's next threshold every frame: 600 with base 500 and
 * factor 2 reads "600/1000". If no experience is saved yet, it stores 0 first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowExperience : MonoBehaviour
{
    private Text m_info;

    void Start()
    {
        m_info = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        if ( PlayerPrefs.HasKey( "Experience" ) )
        {
            m_info.text = PlayerPrefs.GetInt( "Experience" ) + "/" + SkillsManager.Instance.MaxExperience();
        }
        else
        {
            PlayerPrefs.SetInt( "Experience", 0 );
            m_info.text = "0/" + SkillsManager.Instance.MaxExperience();
        }
    }
}
