using UnityEngine;
using UnityEngine.UI;

public class LanguageLocalization : MonoBehaviour
{
    [SerializeField]
    private Langue m_text;

    private Text m_gameObjectText;

    void Start()
    {
        m_gameObjectText = gameObject.GetComponent<Text>();
        SetupLanguage();
    }

    /// <summary>
    /// Also runs on enable, so the text refreshes after the language changes while the object was
    /// hidden.
    /// </summary>
    void OnEnable()
    {
        m_gameObjectText = gameObject.GetComponent<Text>();
        SetupLanguage();
    }

    void SetupLanguage()
    {
        // With no saved language, the text uses English instead of entry 0, the default of GetInt.
        if ( PlayerPrefs.HasKey( "Language" ) )
        {
            m_gameObjectText.text = m_text.GetString();
        }
        else
        {
            m_gameObjectText.text = m_text.GetString( ( int )Langues.ENGLISH );
        }
    }
}
