/*
 * Forwards UI button press and release to the player's sumo as attack charge and release, looking
 * the sumo up through the Control_Player object when none is assigned.
 */
using UnityEngine;

public class ButtonControlAttack : MonoBehaviour {

    [SerializeField]
    private SumoController m_player;

	public void Pressed() {

        if(m_player == null)
        {
            m_player = FindObjectOfType<Control_Player>().GetComponent<SumoController>();
        }

        m_player.ChargeAttack();
    }

    public void Release()
    {
        if (m_player == null)
        {
            m_player = FindObjectOfType<Control_Player>().GetComponent<SumoController>();
        }

        m_player.ReleaseAttack();
    }
}
