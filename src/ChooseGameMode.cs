/*
 * Refills a dropdown with the game mode names each time it is enabled and passes the chosen index
 * to GamesManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseGameMode : MonoBehaviour
{
    [SerializeField]
    private Dropdown m_select;

    private void OnEnable()
    {
        int idOption = m_select.value;
        m_select.ClearOptions();
        m_select.AddOptions(GamesManager.Instance.GetListGameModes());
        m_select.value = idOption;
        ChangeMode(m_select);
    }

    public void ChangeMode(Dropdown p_choix)
    {
        // The index is cast straight to GameModes, so the list order must match the enum order.
        GamesManager.Instance.SetGameMode((GameModes)p_choix.value);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
