/*
 * Tints a cursor image by team. The player's own cursor is translucent yellow, sumos on the
 * player's team are blue, and every other team gets its own colour. The colour is applied on
 * enable and whenever Team is set. A static helper returns the matching colour name for a team,
 * using "blue" for the player's team.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagTeam : MonoBehaviour
{

    public enum Teams
    {
        RED, GREEN, CYAN, WHITE
    }

    [SerializeField] private Image m_cursor;
    [SerializeField] private Teams m_team;


    void Start()
    {

    }

    void Update()
    {
        
    }

    private void OnEnable()
    {
        ChangeColor();
    }

    private void ChangeColor()
    {
        m_cursor.color = GetColorTeam();
    }


    public Teams Team
    {
        get { return m_team; }
        set { m_team = value; ChangeColor(); }
    }

    public Color GetColorTeam()
    {
        if(GetComponent<Control_Player>() != null)
        {
            // Every cursor colour shares an alpha of 50/255, about 0.2.
            return new Color(1, 1, 0, 50/255f);
        } else
        {
            // Finds the player's TagTeam on each call, so a player object must exist in the scene,
            // and a teammate's colour follows the player's current team.
            if(FindObjectOfType<Control_Player>().GetComponent<TagTeam>().Team == m_team)
            {
                return new Color(0,0,1,50f/255f);
            }
            switch(m_team)
            {
                case Teams.RED:
                    return new Color(1, 0, 0, 50 / 255f);
                case Teams.GREEN:
                    return new Color(0, 1, 0, 50 / 255f);
                case Teams.CYAN:
                    return new Color(0, 1, 1, 50 / 255f);
                case Teams.WHITE:
                    return new Color(1, 1, 1, 50 / 255f);
                default:
                    Debug.LogError("Erreur Team color " + m_team);
                    return Color.gray;
                
            }
        }
        
    }

    public static string GetColorNameFromTeam(Teams p_team)
    {
        // Checked before the switch, so the player's own team always reads "blue" whatever its
        // enum value is.
        if (FindObjectOfType<Control_Player>().GetComponent<TagTeam>().Team == p_team)
        {
            return "blue";
        }
        switch (p_team)
        {
            case Teams.RED:
                return "red";
            case Teams.GREEN:
                return "green";
            case Teams.CYAN:
                return "cyan";
            case Teams.WHITE:
                return "white";
            default:
                Debug.LogError("Erreur Team color " + p_team);
                return "grey";

        }
    }


}
