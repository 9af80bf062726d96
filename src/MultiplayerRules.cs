/*
 * Game mode in which a sumo that leaves the arena or runs out of energy dies. A player's death
 * returns that sumo to the menu, and a dead opponent is removed after a short delay, after which
 * the live AI count is refreshed. NewGame reactivates and resets the player and destroys leftover
 * collectibles. It then restarts a single endless loop that drops a random collectible at a random
 * spot around the arena centre. Start begins a game at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MultiplayerRules : GameMode
{
    [Header("UI")]
    [SerializeField]
    private Text m_waveInfo;
    private int m_wave = 0;
    private float m_angleNewSpawn = 0;

    private bool m_initiatingWave = false;
    [SerializeField, Header("Multiplayer GameMode")]
    private int m_startingOpponent = 3;
    [SerializeField]
    private int m_gainOpponentPerWave = 5;
    [SerializeField]
    private int m_maxOpponents = 8;

    [SerializeField]
    private float m_distanceFromCenter = 450;
    [SerializeField]
    private float m_minTimeSpawnItem = 15;
    [SerializeField]
    private float m_maxTimeSpawnItem = 30;

    private int nbAIAlive = 3;

    private Coroutine m_dropItemRoutine;

    /// <summary>
    /// The sumo is killed before the base class handles the out-of-bounds event.
    /// </summary>
    public override void OutOfBound(SumoController p_sumo)
    {
        p_sumo.Die();
        base.OutOfBound(p_sumo);
    }

    public override void NewGame()
    {
        m_player.gameObject.SetActive(true);
        m_player.gameObject.GetComponent<SumoController>().Init();

        // Stopping the previous drop loop first keeps one spawning loop per game.
        if (m_dropItemRoutine != null)
        {
            StopCoroutine(m_dropItemRoutine);
        }

        Item_Collectible[] items = FindObjectsOfType<Item_Collectible>();
        for (int i = items.Length - 1; i >= 0; i--)
        {
            Destroy(items[i].gameObject);
        }

        m_dropItemRoutine = StartCoroutine(DropItem());

        base.NewGame();
    }

    public override void EndGame()
    {
        m_waveInfo.gameObject.SetActive(false);
        base.EndGame();
    }

    public override void OutOfEnergy(SumoController p_player)
    {
        p_player.Die();
    }

    public override void PlayerDeath(Control_Player p_player)
    {
        p_player.GetComponent<SumoController>().ReturnToMenu();
    }

    public override void OpponentDeath(GameObject p_opponent)
    {
        StartCoroutine(RemoveAI(p_opponent));
    }

    /// <summary>
    /// Waits one second before destroying the opponent, then a quarter second more so the destroyed
    /// object is gone from FindObjectsOfType before the AIs are recounted.
    /// </summary>
    private IEnumerator RemoveAI(GameObject p_opponent)
    {
        yield return new WaitForSeconds(1f);
        Destroy(p_opponent);

        yield return new WaitForSeconds(0.25f);

        Control_AI[] ais = FindObjectsOfType<Control_AI>();
        nbAIAlive = ais.Length;
    }

    

    void Start()
    {
        NewGame();
    }

    private IEnumerator DropItem()
    {
        while (true)
        {
            // The float overload includes both ends, so with the defaults each drop comes 15 to 30
            // seconds after the previous one.
            yield return new WaitForSeconds(Random.Range(m_minTimeSpawnItem, m_maxTimeSpawnItem));
            // The int overload excludes the upper bound, so any entry of m_possibleDrops can be
            // picked; the item is parented to m_contenu and placed at its local origin.
            var newItem = Instantiate(m_possibleDrops[Random.Range(0, m_possibleDrops.Count)], m_contenu.transform).gameObject;
            newItem.transform.localPosition = Vector3.zero;
            // Turns the item by a new random angle, then moves it up its own axis, so it lands 0 to
            // m_distanceFromCenter from the arena centre along that angle.
            m_angleNewSpawn = Random.Range(0f, 360f);
            newItem.transform.rotation = Quaternion.Euler(0, 0, m_angleNewSpawn);
            newItem.transform.Translate(0, Random.Range(0, m_distanceFromCenter), 0, Space.Self);
            // The rotation is reset after the move so the item itself is not left turned.
            newItem.transform.rotation = Quaternion.identity;
        }
    }
}
