/*
 * Holds the base game-mode component and the GameOption record behind its custom rules. GameMode
 * keeps shared settings (texts, leaderboard, XP ratio, assist length, music, spawn lists) plus
 * gameIsOn and m_isWin. Its virtual hooks for attacks, deaths, bounds, energy and items do nothing
 * unless overridden. A subclass that calls base gets music and gameIsOn from NewGame, and stopped
 * coroutines and a cleared flag from EndGame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One selectable rule: a localized name, its localized choices, and the index of the current
/// choice.
/// </summary>
[System.Serializable]
public class GameOption
{
    [SerializeField]
    private Langue m_name;
    [SerializeField]
    private List<Langue> m_options;
    [SerializeField, Tooltip("Default value")]
    private int m_value;

    public Langue Name
    {
        get { return m_name; }
    }
    public List<Langue> Options
    {
        get { return m_options; }
    }
    public int Value
    {
        get { return m_value; }
        // Negative values wrap to the last index and larger ones wrap by modulo. With 3 options,
        // -1 gives 2, 3 gives 0 and 4 gives 1. The list needs at least one option.
        set { m_value = value < 0 ? m_options.Count - 1 : value % m_options.Count; }
    }
}

public class GameMode : MonoBehaviour
{
    [SerializeField, Header("General Infos")]
    protected Langue m_titre;
    [SerializeField]
    protected Langue m_description;
    [SerializeField]
    protected Langue m_recordName;
    [SerializeField]
    protected bool m_isLeaderboard = false;
    [SerializeField]
    protected float m_xpRatio = 1f;
    [SerializeField]
    protected string m_leaderboardID = string.Empty;
    [SerializeField]
    protected float m_assistLength = 3f;
    [SerializeField]
    protected AudioClip m_music;

    [SerializeField]
    protected GameObject m_contenu;
    [SerializeField]
    protected GameObject m_arena;

    [SerializeField]
    protected Control_Player m_player;

    [SerializeField]
    protected List<GameObject> m_opponents;
    [SerializeField]
    protected List<Item_Collectible> m_possibleDrops;
    [SerializeField, Header("Custom Rules")]
    protected List<GameOption> m_gameOptions;
    /// <summary>
    /// Set by NewGame and cleared by EndGame. Subclasses check it to ignore scoring outside a game.
    /// </summary>
    protected bool gameIsOn;
    /// <summary>
    /// Subclasses decide the result, which is read through IsWin.
    /// </summary>
    protected bool m_isWin = false;

    public virtual bool IsWin
    {
        get { return m_isWin; }
    }
    public bool IsLeaderboard
    {
        get { return m_isLeaderboard; }
    }
    public string LeaderboardID
    {
        get { return m_leaderboardID; }
    }
    public float XpRatio
    {
        get { return m_xpRatio; }
    }
    public string RecordName
    {
        get { return m_recordName.GetString(); }
    }

    public float AssistLength
    {
        get { return m_assistLength; }
    }

    public List<GameOption> GameOptions
    {
        get { return m_gameOptions; }
    }

    public string Titre
    {
        get { return m_titre.GetString(); }
    }
    public string Description
    {
        get { return m_description.GetString(); }
    }

    public virtual void OutOfBound(SumoController p_sumo) { }

    public virtual void NewGame()
    {
        gameIsOn = true;
        AudioManager.Instance.PlayTrack(m_music);
    }
    public virtual void EndGame()
    {
        // Stops every coroutine on this component, including the ones started by subclasses.
        StopAllCoroutines();
        gameIsOn = false;
    }

    public virtual void OnAttack(SumoController p_attacker, SumoController p_defender)
    {

    }
    public virtual void OutOfEnergy(SumoController p_sumo)
    {

    }
    public virtual void OnItemUsed(SumoController p_sumo, Item_Collectible p_item)
    {

    }
    public virtual void PlayerDeath(Control_Player p_player)
    {
        // Needs a BuffBar in the scene.
        FindObjectOfType<BuffBar>().ClearBuffBar();
    }

    public virtual void OpponentDeath(GameObject p_opponent)
    {

    }

    public virtual string GetRecord()
    {
        // A dash means the mode keeps no record.
        return "-";
    }

    public virtual string EndScore()
    {
        return string.Empty;
    }

    public virtual int Score()
    {
        return 0;
    }

    public virtual void ApplySkillTree(SumoController p_sumo)
    {
        // Bonuses add to the current stats, so applying them twice stacks. Example: ENERGY level 2
        // adds 100, STRENGTH level 2 adds 4, and CHARGERATE level 5 adds 0.5.
        p_sumo.Stats.EnergieMax += SkillsManager.Instance.GetSkill(Skills.ENERGY).Level * 50;
        p_sumo.Stats.Speed += SkillsManager.Instance.GetSkill(Skills.SPEED).Level;
        p_sumo.Stats.ReboundForce += SkillsManager.Instance.GetSkill(Skills.STRENGTH).Level * 2;
        p_sumo.Stats.ChargeSpeed += SkillsManager.Instance.GetSkill(Skills.CHARGERATE).Level * .1f;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
