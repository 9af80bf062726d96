/*
 * Skill tooltip: Afficher opens it and fills the title and help text in the saved language; Close
 * hides it. Both play the button click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillHelp : MonoBehaviour
{
    [SerializeField]
    private GameObject m_tooltip;
    [SerializeField]
    private Text m_textTitre;
    [SerializeField]
    private Text m_text;
    [SerializeField]
    private Langue m_titre;
    [SerializeField]
    private Langue m_aide;

    public void Afficher()
    {
        m_tooltip.SetActive( true );
        m_textTitre.text = m_titre.GetString();
        m_text.text = m_aide.GetString();
        AudioManager.Instance.PlayButtonClick();
    }

    public void Close()
    {
        m_tooltip.SetActive( false );
        AudioManager.Instance.PlayButtonClick();
    }
}
