/*
 * Runs a wave-survival mode. NewGame swaps in a fresh, skill-boosted player, clears opponents and
 * items, and restarts the item drop loop and wave one. Each wave spawns opponents evenly around a
 * ring, and Update starts the next wave once nbAIAlive reaches zero. Points come from bumps,
 * kills, assists and cleared waves. EndGame keeps the best score under a PlayerPrefs key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Default_GameMode : GameMode
{
    private int m_score = 0;
    [SerializeField]
    private Langue m_killWord;
    [SerializeField]
    private Langue m_assistWord;
    [SerializeField]
    private Langue m_endWaveWord;

    [SerializeField, Header("UI")]
    private Langue m_waveText;
    [SerializeField]
    private Text m_waveInfo;
    [SerializeField]
    private Text m_scoreInfo;

    [SerializeField, Header("Default GameMode")]
    private int m_startingOpponent = 3;
    [SerializeField]
    private int m_gainOpponentPerWave = 5;
    [SerializeField]
    private int m_maxOpponents = 8;
    [SerializeField]
    private float m_distanceFromCenter = 450f;
    [SerializeField]
    private float m_minTimeSpawnItem = 15f;
    [SerializeField]
    private float m_maxTimeSpawnItem = 30f;

    [SerializeField]
    private int m_killScore = 100;
    [SerializeField]
    private int m_assistScore = 50;
    [SerializeField]
    private int m_bumpScore = 10;
    [SerializeField]
    private int m_endWaveScore = 100;

    private int m_wave = 0;
    private float m_angleNewSpawn;
    /// <summary>
    /// Live opponent count. NewWave sets it to the planned wave size, and StartWave and RemoveAI
    /// later recount Control_AI objects in the scene.
    /// </summary>
    private int nbAIAlive = 3;
    /// <summary>
    /// True from NewWave until StartWave has spawned and recounted. While it is set, NewWave
    /// returns at once, so waves never overlap.
    /// </summary>
    private bool m_initiatingWave;

    public override void OutOfBound(SumoController p_sumo)
    {
        p_sumo.Die();
        base.OutOfBound(p_sumo);
    }

    public override void NewGame()
    {
        GameObject oldPlayer = FindObjectOfType<Control_Player>().gameObject;
        // Skill bonuses are added to a new instance made from the prefab, not to the previous
        // player. ApplySkillTree runs before Init.
        GameObject newPlayer = Instantiate(m_player.gameObject, oldPlayer.transform.parent);
        newPlayer.transform.localPosition = Vector3.zero;

        ApplySkillTree(newPlayer.GetComponent<SumoController>());

        newPlayer.GetComponent<SumoController>().Init();
        Destroy(oldPlayer);

        Control_AI[] ais = FindObjectsOfType<Control_AI>();
        for (int i = ais.Length - 1; i >= 0; i--)
        {
            Destroy(ais[i].gameObject);
        }

        // DropItem is stopped and started by name, so only one item loop runs after a restart.
        StopCoroutine("DropItem");
        Item_Collectible[] items = FindObjectsOfType<Item_Collectible>();
        for (int i = items.Length - 1; i >= 0; i--)
        {
            Destroy(items[i].gameObject);
        }
        StartCoroutine("DropItem");

        m_waveInfo.gameObject.SetActive(true);
        m_scoreInfo.gameObject.SetActive(true);
        // Resetting to 0 makes NewWave skip the end-of-wave bonus and label this wave #1.
        m_wave = 0;
        NewWave();
        MessageBox.Instance.AddMessage("3", .5f);
        MessageBox.Instance.AddMessage("2", .5f);
        MessageBox.Instance.AddMessage("1", .5f);
        MessageBox.Instance.AddMessage("GO!", .5f);
        m_score = 0;
        base.NewGame();
    }

    public override void EndGame()
    {
        // EndGame stops StartWave before it clears the flag, so it is cleared here.
        m_initiatingWave = false;
        m_waveInfo.gameObject.SetActive(false);
        m_scoreInfo.gameObject.SetActive(false);

        // The record key holds the best score. It is written when absent or when this game's score
        // is higher.
        if (!PlayerPrefs.HasKey("DefaultMode_Record"))
        {
            PlayerPrefs.SetInt("DefaultMode_Record", m_score);
        }
        else if (PlayerPrefs.GetInt("DefaultMode_Record") < m_score)
        {
            PlayerPrefs.SetInt("DefaultMode_Record", m_score);
        }
        base.EndGame();
    }

    public void SpawnOpponent()
    {
        // A random opponent prefab is placed at the arena center, turned to m_angleNewSpawn and
        // pushed m_distanceFromCenter along its own down axis, which puts it on a ring around the
        // center.
        GameObject newOpponent = Instantiate(m_opponents[Random.Range(0, m_opponents.Count)], m_contenu.transform);
        newOpponent.transform.localPosition = Vector3.zero;
        newOpponent.transform.rotation = Quaternion.Euler(0, 0, m_angleNewSpawn);
        newOpponent.transform.Translate(0, -m_distanceFromCenter, 0, Space.Self);
        newOpponent.GetComponent<SumoController>().Init();
    }

    public override void OnAttack(SumoController p_attacker, SumoController p_defender)
    {
        // Once the game has ended the score is final, as EndGame wrote it to the record.
        if (p_attacker.Stats.IsPlayer && gameIsOn)
        {
            m_score += m_bumpScore;
        }
    }

    public override void OutOfEnergy(SumoController p_sumo)
    {
        p_sumo.Die();
    }

    public override void PlayerDeath(Control_Player p_player)
    {
        m_isWin = PlayerPrefs.HasKey("DefaultMode_Record") ? PlayerPrefs.GetInt("DefaultMode_Record") < m_score : true;
        base.PlayerDeath(p_player);
        p_player.GetComponent<SumoController>().ReturnToMenu();
    }

    public override void OpponentDeath(GameObject p_opponent)
    {
        SumoController sumo = p_opponent.GetComponent<SumoController>();
        // Scores only while the game is on. Only the first player entry in Attackers counts: the
        // last entry earns a kill, any other earns an assist. Example: [AI, player] gives +100 and
        // [player, AI] gives +50.
        if (sumo != null && gameIsOn)
        {
            List<LastHitSumo> attackers = sumo.Attackers;
            for (int i = 0; i != attackers.Count; i++)
            {
                if (attackers[i].Attacker.Stats.IsPlayer)
                {
                    if (i == attackers.Count - 1)
                    {
                        m_score += m_killScore;
                        MessageBox.Instance.AddMessage(m_killWord.GetString() + " +" + m_killScore);
                    }
                    else
                    {
                        m_score += m_assistScore;
                        MessageBox.Instance.AddMessage(m_assistWord.GetString() + " +" + m_assistScore);
                    }
                    break;
                }
            }
        }
        StartCoroutine(RemoveAI(p_opponent));
    }

    private IEnumerator RemoveAI(GameObject p_opponent)
    {
        // The recount waits briefly after Destroy because Unity removes destroyed objects only
        // later in the frame.
        yield return new WaitForSeconds(1f);
        Destroy(p_opponent);
        yield return new WaitForSeconds(.25f);
        Control_AI[] ais = FindObjectsOfType<Control_AI>();
        nbAIAlive = ais.Length;
    }

    private void NewWave()
    {
        if (m_initiatingWave)
            return;
        m_initiatingWave = true;

        if (m_wave != 0)
        {
            // From the second wave on, this bonus pays for the wave just cleared.
            m_score += m_endWaveScore;
            MessageBox.Instance.AddMessage(m_endWaveWord.GetString() + " +" + m_endWaveScore, 3f);
        }
        m_wave++;

        m_waveInfo.text = m_waveText.GetString() + " #" + m_wave;
        // Integer division adds one opponent per m_gainOpponentPerWave waves, which must not be
        // zero. Example with 3, 5 and 8: wave 1 gives 3, wave 5 gives 4, wave 25 gives 8, and wave
        // 30 is capped at 8.
        int nbOpp = Mathf.Min(m_startingOpponent + m_wave / m_gainOpponentPerWave, m_maxOpponents);
        nbAIAlive = nbOpp;
        StartCoroutine(StartWave(nbOpp));
    }

    private IEnumerator StartWave(int nbOpp)
    {
        float offsetAngle = Random.Range(0, 360);
        // Integer division, so 7 opponents sit 51 degrees apart. With 3 opponents and an offset of
        // 40, they spawn at 40, 160 and 280 degrees.
        float separation = 360 / nbOpp;
        for (int i = 0; i != nbOpp; i++)
        {
            // m_angleNewSpawn is shared with SpawnOpponent and DropItem, so it must be set before
            // each spawn.
            m_angleNewSpawn =  separation * i + offsetAngle;
            yield return new WaitForSeconds(Random.Range(0f, 0.2f));
            SpawnOpponent();
        }
        yield return new WaitForSeconds(1f);
        Control_AI[] ais = FindObjectsOfType<Control_AI>();
        nbAIAlive = ais.Length;

        m_initiatingWave = false;
    }

    public override string GetRecord()
    {
        // Shows 0 until a first record is saved.
        return PlayerPrefs.HasKey("DefaultMode_Record") ? PlayerPrefs.GetInt("DefaultMode_Record").ToString() : 0.ToString();
    }

    public override string EndScore()
    {
        return m_score.ToString();
    }

    public override int Score()
    {
        return m_score;
    }

    // Start is called before the first frame update
    void Start()
    { 
    }

    // Update is called once per frame
    void Update()
    {
        // Waits for gameIsOn so no wave starts before NewGame or after EndGame.
        if (nbAIAlive == 0 && gameIsOn)
        {
            NewWave();
        }
        m_scoreInfo.text = m_score.ToString();
    }

    private IEnumerator DropItem()
    {
        while (true)
        {
            // Runs until NewGame stops it by name or EndGame calls StopAllCoroutines.
            yield return new WaitForSeconds(Random.Range(m_minTimeSpawnItem, m_maxTimeSpawnItem));
            GameObject newItem = Instantiate(m_possibleDrops[Random.Range(0, m_possibleDrops.Count)], m_contenu.transform).gameObject;
            newItem.transform.localPosition = Vector3.zero;
            newItem.transform.rotation = Quaternion.Euler(0, 0, m_angleNewSpawn);
            // The item lands at a random distance, up to half the spawn radius, in the direction
            // of the last spawn angle. Its rotation is then reset so it stays upright.
            newItem.transform.Translate(0, Random.Range(0f, m_distanceFromCenter / 2), 0, Space.Self);
            newItem.transform.rotation = Quaternion.identity;
        }
    }
}
