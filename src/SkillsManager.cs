/*
 * Keeps the player's skill levels and derives the player's level and free skill points from the
 * saved "Experience" value. Awake loads each skill's level from a preference keyed by its name,
 * creating missing keys at 0. Level thresholds start at m_baseXP and are multiplied by m_modXP,
 * truncated to int, after each level. Free points are the current level minus the sum of all skill
 * levels. ImproveSkill spends one point and saves the new level at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillsManager : MonoBehaviour
{
    static private SkillsManager m_instance;
    [SerializeField]
    private AudioClip m_soundUpgrade;
    [SerializeField]
    private List<Skill> m_skillsLevel = null;
    [SerializeField]
    private int m_baseXP = 500;
    [SerializeField]
    private float m_modXP = 2f;

    // Singleton
    public static SkillsManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Current level minus levels already spent, floored at 0: level 3 with two skills at 1 leaves
    /// 1 point.
    /// </summary>
    public int SkillPointsAvailable()
    {
        int currentLevel = CurrentLevel();

        for ( int i = 0; i != m_skillsLevel.Count; i++ )
        {
            currentLevel -= m_skillsLevel[ i ].Level;
        }

        return Mathf.Max( 0, currentLevel );
    }

    /// <summary>
    /// Counts thresholds passed. With base 500 and factor 2, 1600 XP passes 500 and 1000 but not
    /// 2000, so the level is 2; a missing key reads as 0 XP, level 0.
    /// </summary>
    public int CurrentLevel()
    {
        int xpPlayer = PlayerPrefs.GetInt( "Experience" );
        int level = 0;

        int xpToNextLv = m_baseXP;
        while ( xpPlayer >= xpToNextLv )
        {
            level++;
            xpToNextLv = ( int )( xpToNextLv * m_modXP );
        }

        return level;
    }

    /// <summary>
    /// Same walk as CurrentLevel, but returns the first threshold not yet reached: 1600 XP gives
    /// 2000. Each step truncates, so factor 1.5 turns 1125 into 1687.
    /// </summary>
    public int MaxExperience()
    {
        int xpPlayer = PlayerPrefs.GetInt( "Experience" );

        int xpToNextLv = m_baseXP;
        while ( xpPlayer >= xpToNextLv )
        {
            xpToNextLv = ( int )( xpToNextLv * m_modXP );
        }

        return xpToNextLv;
    }

    /// <summary>
    /// Skill names are the preference keys; a saved value replaces the serialized level, and a
    /// missing key is saved as 0.
    /// </summary>
    private void Awake()
    {
        if ( m_instance == null )
        {
            m_instance = this;
        }

        for ( int i = 0; i != m_skillsLevel.Count; i++ )
        {
            if ( PlayerPrefs.HasKey( m_skillsLevel[ i ].Name ) )
            {
                m_skillsLevel[ i ].Level = PlayerPrefs.GetInt( m_skillsLevel[ i ].Name );
            }
            else
            {
                PlayerPrefs.SetInt( m_skillsLevel[ i ].Name, 0 );
            }
        }
    }

    /// <summary>
    /// Per-skill data edited in the inspector; from code only Level can be changed.
    /// </summary>
    [System.Serializable]
    public class Skill
    {
        [SerializeField]
        private int m_level = 0;
        [SerializeField]
        private string m_name = string.Empty;
        [SerializeField]
        private int m_maxLevel = 5;

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public int Level
        {
            get
            {
                return m_level;
            }

            set
            {
                m_level = value;
            }
        }

        public int MaxLevel
        {
            get
            {
                return m_maxLevel;
            }
        }
    }

    /// <summary>
    /// Uses the enum's numeric value as the list index, so the list order must follow Skills.
    /// </summary>
    public Skill GetSkill( Skills p_Skill )
    {
        return m_skillsLevel[ ( int )p_Skill ];
    }

    public void ImproveSkill(int p_idSkill)
    {
        ImproveSkill( m_skillsLevel[ p_idSkill ] );
    }

    /// <summary>
    /// Upgrades only below MaxLevel when a point is free, saving the level under the skill's name
    /// immediately; otherwise it just plays the button click.
    /// </summary>
    public void ImproveSkill( Skill p_skill )
    {
        if ( p_skill.Level < p_skill.MaxLevel && SkillPointsAvailable() > 0 )
        {
            p_skill.Level++;
            PlayerPrefs.SetInt( p_skill.Name, p_skill.Level );
            AudioManager.Instance.PlaySound( m_soundUpgrade );
        }
        else
        {
            AudioManager.Instance.PlayButtonClick();
        }
    }

    /// <summary>
    /// Sets every skill to 0 in memory and in preferences; experience is untouched, so all points
    /// become free again.
    /// </summary>
    public void ResetSkills()
    {
        for ( int i = 0; i != m_skillsLevel.Count; i++ )
        {
            m_skillsLevel[ i ].Level = 0;
            PlayerPrefs.SetInt( m_skillsLevel[ i ].Name, 0 );
        }
    }
}
