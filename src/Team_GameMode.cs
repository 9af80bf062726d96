/*
 * Runs a team match as a series of rounds (waves) until one team has won enough of them. NewGame
 * clears AIs and items, restarts the item-drop loop and calls NewWave. NewWave starts StartWave,
 * which respawns the player, removes old AIs, places the other sumos around a circle in teams,
 * recounts the teams and sets gameIsOn. Deaths lead to UpdateTeamAlive. When Update sees at most
 * one team alive, it credits the survivors, then either ends the game or starts the next wave.
 * Alongside this, the player earns points for attacks, kills and assists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Team_GameMode : GameMode
{
    [Header("Team GameMode")]
    [SerializeField]
    private int m_startingOpponent = 3;
    [SerializeField]
    private float m_distanceFromCenter = 5.0f;
    /// <summary>
    /// Bounds, in seconds, of the random wait between two item drops in DropItem.
    /// </summary>
    [SerializeField]
    private float m_minTimeSpawnItem = 10.0f;
    [SerializeField]
    private float m_maxTimeSpawnItem = 20.0f;
    /// <summary>
    /// Points for the player's kill, assist, and each attack it makes (OnAttack).
    /// </summary>
    [SerializeField]
    private int m_killScore = 100;
    [SerializeField]
    private int m_assistScore = 50;
    [SerializeField]
    private int m_bumpScore = 10;
    [SerializeField]
    private Langue m_killWord;
    [SerializeField]
    private Langue m_assistWord;
    [SerializeField]
    private Langue m_endWaveWord;
    [SerializeField]
    private Langue m_endMsg1;
    [SerializeField]
    private Langue m_endMsg2;

    [SerializeField]
    [Header("UI")]
    private Langue m_waveText;

    [SerializeField]
    private Text m_waveInfo;
    [SerializeField]
    private Text m_scoreInfo;
    [SerializeField]
    private Text m_teamsScore;
    
    /// <summary>
    /// Player's points for the whole game; reset in NewGame, shown every frame and returned by
    /// Score.
    /// </summary>
    private int m_score;

    private int m_wave;
    /// <summary>
    /// Angle in degrees of the next spawn; set in StartWave and also read by DropItem to aim each
    /// item.
    /// </summary>
    private float m_angleNewSpawn = 0;

    /// <summary>
    /// Teams in the current layout: 2, or 4 for option 3.
    /// </summary>
    private int m_nbTeam = 2;
    /// <summary>
    /// Teams that still have a live sumo, set by UpdateTeamAlive; Update ends the round at 1 or
    /// less.
    /// </summary>
    private int nbTeamAlive = 2;
    /// <summary>
    /// Round wins a team needs to take the game: game option 1 plus one.
    /// </summary>
    private int nbVictoryNeeded = 2;

    /// <summary>
    /// Live sumos per team index, with four slots for up to four teams.
    /// </summary>
    private int[] memberAlive;

    // Stats
    private int m_nbGamePlayed;
    /// <summary>
    /// Round wins per team index, sized for four teams and shown in the teams score text.
    /// </summary>
    private int[] m_nbGameWin;

    /// <summary>
    /// True while a wave is being built, so any NewWave call in that time does nothing; cleared at
    /// the end of StartWave.
    /// </summary>
    private bool m_initiatingWave;

    /// <summary>
    /// Falling off the arena kills the sumo before the base handling runs.
    /// </summary>
    public override void OutOfBound( SumoController p_sumo )
    {
        p_sumo.Die();
        base.OutOfBound( p_sumo );
    }

    /// <summary>
    /// Order matters: items are destroyed between stopping and restarting the drop loop, and win
    /// counts and options are set before NewWave, because StartWave runs up to its first yield at
    /// once and reads them.
    /// </summary>
    public override void NewGame()
    {
        // Creating the games counter makes GetRecord report this mode from now on.
        if ( !PlayerPrefs.HasKey( "TeamplayMode_nbGame" ) )
        {
            PlayerPrefs.SetInt( "TeamplayMode_nbGame", 0 );
        }

        Control_AI[] ais = FindObjectsOfType<Control_AI>();
        for ( int i = ais.Length - 1; i >= 0; i-- )
        {
            Destroy( ais[ i ].gameObject );
        }

        StopCoroutine( "DropItem" );
        Item_Collectible[] items = FindObjectsOfType<Item_Collectible>();
        for ( int i = items.Length - 1; i >= 0; i-- )
        {
            Destroy( items[ i ].gameObject );
        }
        StartCoroutine( "DropItem" );

        m_nbGameWin = new int[ 4 ];

        m_nbGamePlayed = 0;
        // Option 1 is zero-based: a value of 1 means two round wins are needed.
        nbVictoryNeeded = m_gameOptions[ 1 ].Value + 1;

        m_waveInfo.gameObject.SetActive( true );
        m_scoreInfo.gameObject.SetActive( true );
        m_teamsScore.gameObject.SetActive( true );

        // Starting at zero makes NewWave skip the end-of-wave message for the first round.
        m_wave = 0;
        NewWave();

        // Four half-second messages, shown one after another by the MessageBox queue.
        MessageBox.Instance.AddMessage( "3", 0.5f );
        MessageBox.Instance.AddMessage( "2", 0.5f );
        MessageBox.Instance.AddMessage( "1", 0.5f );
        MessageBox.Instance.AddMessage( "GO!", 0.5f );

        m_score = 0;

        base.NewGame();
    }

    /// <summary>
    /// Counts the game, and the victory if Update set m_isWin, before handing over to the base.
    /// </summary>
    public override void EndGame()
    { 
        m_waveInfo.gameObject.SetActive( false );
        m_scoreInfo.gameObject.SetActive( false );
        m_teamsScore.gameObject.SetActive( false );

        // Save data
        PlayerPrefs.SetInt( "TeamplayMode_nbGame", PlayerPrefs.GetInt( "TeamplayMode_nbGame" ) + 1 );
        if ( m_isWin )
        {
            PlayerPrefs.SetInt( "TeamplayMode_nbVictory", PlayerPrefs.GetInt( "TeamplayMode_nbVictory" ) + 1 );
        }

        base.EndGame();
    }

    /// <summary>
    /// Puts a random opponent prefab on the spawn circle: rotated to m_angleNewSpawn, then moved
    /// m_distanceFromCenter along its own down axis. The team is set before Init.
    /// </summary>
    public void SpawnOpponent( TagTeam.Teams p_team )
    {
        GameObject newEnnemy = Instantiate( m_opponents[UnityEngine.Random.Range( 0, m_opponents.Count )], m_contenu.transform );
        newEnnemy.transform.localPosition = Vector3.zero; // Reset position
        newEnnemy.transform.rotation = Quaternion.Euler( 0, 0, m_angleNewSpawn );
        newEnnemy.transform.Translate( 0, -m_distanceFromCenter, 0, Space.Self );
        newEnnemy.name = "Sumo" + UnityEngine.Random.Range( 0, 1000 );
        
        newEnnemy.GetComponent<TagTeam>().Team = p_team;
        newEnnemy.GetComponent<SumoController>().Init();
    }

    /// <summary>
    /// Only the attacker is checked: the player gains m_bumpScore for each attack it makes, whoever
    /// it hits.
    /// </summary>
    public override void OnAttack( SumoController p_attacker, SumoController p_defender )
    {
        // Player score
        if ( p_attacker.Stats.IsPlayer )
        {
            m_score += m_bumpScore;
        }
    }

    /// <summary>
    /// Running out of energy only kills the sumo; unlike OutOfBound, no base method is called.
    /// </summary>
    public override void OutOfEnergy( SumoController p_sumo )
    {
        p_sumo.Die();
    }

    /// <summary>
    /// The player's death is counted at once; opponents are recounted only after RemoveAI's delay.
    /// </summary>
    public override void PlayerDeath( Control_Player p_player )
    {
        base.PlayerDeath( p_player );

        UpdateTeamAlive();
    }

    /// <summary>
    /// Scores only deaths of sumos outside the player's team; every death still goes to RemoveAI.
    /// </summary>
    public override void OpponentDeath( GameObject p_opponent )
    {
        if ( p_opponent.GetComponent<SumoController>() != null && m_player.GetComponent<TagTeam>().Team != p_opponent.GetComponent<TagTeam>().Team )
        {
            // Compute who killed and who assisted
            List<LastHitSumo> attackers = p_opponent.GetComponent<SumoController>().Attackers;
            // The last entry counts as the kill and any earlier one as an assist, and only the
            // player's first entry scores: [AI, player] gives +100, while [player, AI] gives +50
            // with the default values.
            for ( int i = 0; i != attackers.Count; i++ )
            {
                if ( attackers[ i ].Attacker.Stats.IsPlayer )
                {
                    if ( i == attackers.Count - 1 )
                    {
                        m_score += m_killScore;
                        MessageBox.Instance.AddMessage( m_killWord.GetString() + " +" + m_killScore );
                    }
                    else
                    {
                        m_score += m_assistScore;
                        MessageBox.Instance.AddMessage( m_assistWord.GetString() + " +" + m_assistScore );
                    }
                    break;
                }
            }
        }

        StartCoroutine( RemoveAI( p_opponent ) );
    }

    /// <summary>
    /// Leaves the body for a second, destroys it, then waits another quarter second before
    /// recounting teams.
    /// </summary>
    IEnumerator RemoveAI( GameObject p_opponent )
    {
        yield return new WaitForSeconds( 1.0f );
        Destroy( p_opponent );

        yield return new WaitForSeconds( 0.25f );

        UpdateTeamAlive();
    }

    /// <summary>
    /// The guard drops calls while a wave is still being set up; otherwise this bumps the wave
    /// number and label and starts StartWave by name.
    /// </summary>
    private void NewWave()
    {
        if ( m_initiatingWave )
        {
            return;
        }
        m_initiatingWave = true;

        if (m_wave != 0)
        {
            MessageBox.Instance.AddMessage( m_endWaveWord.GetString(), 3f );
        }
        ++m_wave;
        m_waveInfo.text = m_waveText.GetString() + " #"+m_wave;
        StartCoroutine( "StartWave" );
    }

    /// <summary>
    /// Runs over several frames. The layout, team scores, player respawn and AI removal happen at
    /// once. Opponents then appear one by one with gaps of 0 to 0.2 seconds, and one second after
    /// the last spawn the round is armed.
    /// </summary>
    IEnumerator StartWave()
    {
        // Init parameters
        int nbOpp = 0;
        int teamSize = 0;
        m_nbTeam = 2;
        // Option 0 picks the layout, and nbOpp counts every sumo, the player included: 4 as 2v2, 6
        // as 3v3, 8 as 4v4, or 8 as four teams of 2.
        switch ( m_gameOptions[ 0 ].Value )
        {
            case 0:
                {
                    nbOpp = 4;
                    teamSize = 2;
                    break;
                }
            case 1:
                {
                    nbOpp = 6;
                    teamSize = 3;
                    break;
                }
            case 2:
                {
                    nbOpp = 8;
                    teamSize = 4;
                    break;
                }
            case 3:
                {
                    nbOpp = 8;
                    teamSize = 2;
                    m_nbTeam = 4;
                    break;
                }
            default:
                {
                    Debug.LogError( "Error options 0" );
                    GamesManager.Instance.EndGame();
                    break;
                }
        }
        
        // Update teams score
        m_teamsScore.text = string.Empty;
        for ( int i = 0; i != m_nbTeam; i++ )
        {
            // Builds rich text like "<color=X>1</color> vs <color=Y>0</color>", one coloured win
            // count per team in team order.
            m_teamsScore.text += "<color=" + TagTeam.GetColorNameFromTeam( ( TagTeam.Teams )i ) + ">" + m_nbGameWin[ i ] + "</color>";
            if ( i < m_nbTeam - 1 )
            {
                m_teamsScore.text += " vs ";
            }
        }

        // A random start angle turns the whole layout each wave. The separation uses integer
        // division, so 6 sumos gives 360 / 6 = 60 degrees between them.
        float offsetAngle = UnityEngine.Random.Range( 0, 360 );
        float separation = 360 / nbOpp;

        nbTeamAlive = teamSize;

        // Destroy player to create a new one
        GameObject oldSumo = FindObjectOfType<Control_Player>().gameObject;

        // The player is rebuilt from m_player at offsetAngle, slot 0 of the circle, with skills
        // applied and energy drain set to 0 before Init.
        GameObject newHero = Instantiate( m_player.gameObject, oldSumo.transform.parent );
        newHero.transform.localPosition = Vector3.zero; // Reset position
        newHero.transform.rotation = Quaternion.Euler( 0, 0, offsetAngle );
        newHero.transform.Translate( 0, -m_distanceFromCenter, 0, Space.Self );
        ApplySkillTree( newHero.GetComponent<SumoController>() );
        newHero.GetComponent<Control_Player>().DrainEnergie = 0.0f;
        newHero.GetComponent<SumoController>().Init();

        Destroy( oldSumo );

        // Remove old IA
        Control_AI[] aisToDestroy = FindObjectsOfType<Control_AI>();
        if ( aisToDestroy.Length > 0 )
        {
            for ( int i = aisToDestroy.Length - 1; i >= 0; i-- )
            {
                if ( i >= 0 && aisToDestroy[ i ].gameObject != null )
                {
                    Destroy( aisToDestroy[ i ].gameObject );
                }
            }
        }

        // Slots 1 to nbOpp-1 get opponents, with team slot / teamSize. In 3v3, slots 1-2 get team
        // 0 next to the player's slot 0, and slots 3-5 get team 1.
        for ( int nb = 1; nb != nbOpp; nb++ )
        {
            // Set before the wait, so SpawnOpponent reads this slot's angle; DropItem may read it
            // too.
            m_angleNewSpawn = separation * nb + offsetAngle;
            yield return new WaitForSeconds( UnityEngine.Random.Range( 0.0f, 0.2f ) );

            SpawnOpponent( ( TagTeam.Teams )( nb / teamSize ) );
        }

        yield return new WaitForSeconds( 1.0f );
        // The win check in Update is armed only after everyone has spawned and one more second has
        // passed, on a fresh count: a removal left from the last round may have counted mid-spawn.
        UpdateTeamAlive();
        gameIsOn = true;
        m_initiatingWave = false;
    }

    public override string GetRecord()
    {
        // Victories with an integer win rate: 3 victories in 8 games gives "3 (37%)". With no
        // saved games it gives "0 (0%)".
        return PlayerPrefs.HasKey( "TeamplayMode_nbGame" ) ? PlayerPrefs.GetInt( "TeamplayMode_nbVictory" ).ToString() + " (" + ( PlayerPrefs.GetInt( "TeamplayMode_nbGame" ) > 0 ? ( 100 * PlayerPrefs.GetInt( "TeamplayMode_nbVictory" ) / PlayerPrefs.GetInt( "TeamplayMode_nbGame" ) ).ToString() : "0" ) + "%)" : 0 + " (0%)";
    }

    public override string EndScore()
    {
        // Localized text around the player team's round wins, then the number of rounds played.
        return m_endMsg1.GetString() + m_nbGameWin[ ( int )m_player.GetComponent<TagTeam>().Team ] + m_endMsg2.GetString() + m_nbGamePlayed;
    }

    public override int Score()
    {
        return m_score;
    }

    /// <summary>
    /// Counts live sumos per team, with team values used as indexes 0 to 3, then counts the teams
    /// that have any. One live sumo on team 1 and none elsewhere gives nbTeamAlive 1.
    /// </summary>
    private void UpdateTeamAlive()
    {
        memberAlive = new int[ 4 ];

        TagTeam[] allSumo = FindObjectsOfType<TagTeam>();
        for ( int i = 0; i != allSumo.Length; i++ )
        {
            if ( allSumo[ i ].GetComponent<SumoController>().IsAlive )
            {
                memberAlive[ ( int )allSumo[ i ].Team ]++;
            }
        }

        nbTeamAlive = 0;
        for ( int i = 0; i != memberAlive.Length; i++ )
        {
            if ( memberAlive[ i ] > 0 )
            {
                nbTeamAlive++;
            }
        }
    }

    void Start()
    {
    }

    void Update()
    {
        // 1 team remaining
        if ( nbTeamAlive <= 1 && gameIsOn )
        {
            // Every team still alive wins the round, so if all die together nobody scores. The
            // first team to reach nbVictoryNeeded ends the game, and m_isWin is set if that team
            // is the player's.
            ++m_nbGamePlayed;
            for ( int i = 0; i != memberAlive.Length; i++ )
            {
                if ( memberAlive[ i ] > 0 )
                {
                    ++m_nbGameWin[ i ];

                    if ( m_nbGameWin[ i ] >= nbVictoryNeeded )
                    {
                        m_isWin = m_player.GetComponent<TagTeam>().Team == ( TagTeam.Teams )i ? true : false;
                        GamesManager.Instance.EndGame();
                        return;
                    }
                }
            }

            // Clearing gameIsOn keeps this branch from firing again until StartWave arms the next
            // round.
            gameIsOn = false;
            NewWave();
        }

        // The score label is refreshed every frame, whether or not a round is on.
        m_scoreInfo.text = m_score.ToString();
    }

    /// <summary>
    /// Loops for as long as the coroutine runs, dropping a random item from m_possibleDrops every
    /// 10 to 20 seconds by default. NewGame stops and restarts it by name.
    /// </summary>
    IEnumerator DropItem()
    {
        while ( true )
        {
            yield return new WaitForSeconds( UnityEngine.Random.Range( m_minTimeSpawnItem, m_maxTimeSpawnItem ) );

            GameObject newItem = Instantiate( m_possibleDrops[ UnityEngine.Random.Range( 0, m_possibleDrops.Count ) ], m_contenu.transform ).gameObject;
            newItem.transform.localPosition = Vector3.zero; // Reset position
            // The rotation only aims the Translate below and is then reset to identity, leaving
            // the item upright.
            newItem.transform.rotation = Quaternion.Euler( 0, 0, m_angleNewSpawn );
            newItem.transform.Translate( 0, UnityEngine.Random.Range( 0, 1 ), 0, Space.Self );
            newItem.transform.rotation = Quaternion.identity;
        }
    }
}
