/*
 * Keeps the language dropdown and the saved "Language" PlayerPrefs value in step: English's index
 * is stored on first run, and each new selection is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwapLangue : MonoBehaviour
{
    [SerializeField] private Dropdown m_langueSelection;

    void Start()
    {
        // default language
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetInt("Language", (int)Langues.ENGLISH);
        }
        // The dropdown's option index is stored directly as the Langues value.
        m_langueSelection.value = PlayerPrefs.GetInt("Language");
    }

    public void OnChangeValue()
    {
        int a_IDLangue = m_langueSelection.value;
        PlayerPrefs.SetInt("Language", a_IDLangue);
    }

}
