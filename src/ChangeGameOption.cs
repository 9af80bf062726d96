/*
 * Shows and cycles one custom rule of the current game mode: SetIndex picks which entry of
 * GamesManager.Game.GameOptions this row edits, and each arrow call steps that rule's Value, plays
 * a click and rewrites both labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeGameOption : MonoBehaviour
{
    private int m_index;
    [SerializeField]
    private Text m_titreOption;
    [SerializeField]
    private Text m_valueOption;

    public void SetIndex(int p_index)
    {
        m_index = p_index;
        UpdateValues();
    }

    public void PreviousValue()
    {
        // Stepping below 0 wraps to the last option, and stepping past the end wraps to 0, through
        // the GameOption.Value setter.
        GamesManager.Game.GameOptions[m_index].Value--;
        AudioManager.Instance.PlayButtonClick();
        UpdateValues();
    }

    public void NextValue()
    {
        GamesManager.Game.GameOptions[m_index].Value++;
        AudioManager.Instance.PlayButtonClick();
        UpdateValues();
    }
    
    private void UpdateValues()
    {
        m_titreOption.text = GamesManager.Game.GameOptions[m_index].Name.GetString();
        m_valueOption.text = GamesManager.Game.GameOptions[m_index].Options[GamesManager.Game.GameOptions[m_index].Value].GetString();
    }
}
