/*
 * Drives one sumo's combat. ChargeAttack starts a charge, and Update grows it and draws the aim
 * bar. ReleaseAttack spends energy and launches the sumo forward. Every launch or hit calls
 * Rebound, which takes control away for a short time; Update gives it back when m_timeControl runs
 * out. Hits push the target, record the attacker for assist credit and report to GamesManager,
 * while Die and OnTriggerExit2D report deaths and ring-outs. Init must run before play, since it
 * creates the attacker list that Update walks.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SumoController : MonoBehaviour
{
    // Players
    [Header("Players Specs and links")]
    [SerializeField] private bool m_playable;
    [SerializeField] private bool m_multiplayer;
    [SerializeField] private Animator m_anim;
    [SerializeField] private Rigidbody2D m_rigid;
    [SerializeField] private GameObject m_body;
    [SerializeField] private SumoStats m_stats;
    [SerializeField] private RectTransform m_aim;
    

    /// <summary>
    /// Holds at most one entry per attacker, because IsAttackedBy clears the old entry before
    /// adding a new one; each entry counts down and is dropped at zero.
    /// </summary>
    private List<LastHitSumo> m_attackers;

    /// <summary>
    /// While this is false, Move does nothing and CanAttack fails; Update sets it back to true once
    /// m_timeControl reaches zero.
    /// </summary>
    private bool m_haveControl = true;
    private bool m_isAlive = true;
    #region booleans
    private bool m_isCharging = false;
    private float m_timeCharging = 0;
    private bool m_isAttacking = false;
    private float m_timeControl = 0;
    #endregion

    public List<LastHitSumo> Attackers
    {
        get { return m_attackers; }
    }
    public SumoStats Stats
    {
        get{ return m_stats; }
    }
    public void Init()
    {
        if(m_multiplayer)
        {
            gameObject.SetActive(true);
        }
        m_isCharging = false;
        m_timeCharging = 0;
        m_isAttacking = false;
        m_haveControl = false;
        m_timeControl = 0;
        m_isAlive = true;
        Stats.Energie = Stats.EnergieMax;
        m_attackers = new List<LastHitSumo>();
        m_anim.SetTrigger("Respawn");
        // StartCoroutine runs EndSpawn up to its first yield at once, so m_timeControl is already
        // 1.5 before the next Update. Without that, the zero set above would hand control back on
        // the very next frame.
        StartCoroutine(EndSpawn());
    }
    private IEnumerator EndSpawn()
    {
        m_timeControl = 1.5f;
        yield return new WaitForSeconds(1.4f);
        FollowCamera.Instance.Shake(0.5f);
        yield return new WaitForSeconds(0.1f);
        m_haveControl = true;
    }
    /// <summary>
    /// PingPong makes the charge rise to MaxTempsRecharge and then fall back. For example, with a
    /// maximum of 2, a charge time of 2.5 gives 1.5.
    /// </summary>
    private float ChargeRate()
    {
        return Mathf.PingPong(m_timeCharging, Stats.MaxTempsRecharge);
    }
    public bool CanAttack()
    {
        return (!m_isCharging && m_haveControl && m_isAlive);
    }
    public bool IsAlive
    {
        get { return m_isAlive; }
    }

    void Update()
    {
        if(m_isCharging)
        {
            m_timeCharging += Time.deltaTime * Stats.ChargeSpeed;
            if(m_aim!= null)
            {
                m_aim.gameObject.SetActive(true);
                // The bar's height is ReboundForce × charge × 12; with a force of 15 and a charge
                // of 1, that is 180. Color.Lerp clamps its factor to 0–1, so any charge above 1
                // shows pure red.
                m_aim.sizeDelta = new Vector2(m_aim.sizeDelta.x, Stats.ReboundForce * ChargeRate() * 12);
                m_aim.gameObject.GetComponent<Image>().color = Color.Lerp(Color.green, Color.red, ChargeRate()); 
            }
            // Only non-player sumos release on their own when fully charged; the player keeps
            // charging until ReleaseAttack is called.
            if (m_timeCharging >= Stats.MaxTempsRecharge && !Stats.IsPlayer)
            {
                ReleaseAttack();
            }
        } else
        {
            if (m_aim != null)
                m_aim.gameObject.SetActive(false);
        }

        if(!m_haveControl)
        {
            m_timeControl -= Time.deltaTime;
            if (m_timeControl <= 0)
            {
                m_haveControl = true;
                // The bump particle is created under the same parent at the sumo's local position,
                // marking the moment control returns.
                GameObject ps = GameObject.Instantiate(ParticleManager.Instance.BumpGround.gameObject, transform.parent);
                ps.transform.localPosition = transform.localPosition;
            }
        }

        // Look in the attackers queue if an assist expired
        for (int i = 0; i != m_attackers.Count; i++)
        {
            // LastHitSumo is a struct: the entry is written back whole.
            m_attackers[i] = new LastHitSumo(m_attackers[i].Attacker, m_attackers[i].TimeRemaining - Time.deltaTime);
            // ClearAttacker removes the first entry for that attacker, which is this entry,
            // because each attacker appears only once.
            if (m_attackers[i].TimeRemaining <= 0)
            {
                ClearAttacker(m_attackers[i].Attacker);
                --i; // Ne pas oublier de check le sumo qui a pris sa place
            }
        }
    }
    public void Move(Vector2 p_direction)
    {
        // Movement is gated by CanAttack, so a sumo cannot move while charging, while stunned or
        // while dead.
        if (CanAttack())
        {
            m_rigid.AddForce(p_direction * Stats.Speed, ForceMode2D.Force);
        }
    }

    public void ChargeAttack()
    {
        // Starting a charge resets the timer, so calling this again restarts the charge from zero.
        if (m_haveControl)
        {
            m_isCharging = true;
            m_timeCharging = 0;
            m_anim.SetTrigger("Charging");
        }
    }

    public void ReleaseAttack()
    {
        if (!m_isCharging)
            return;
        // The energy cost is 10 × charge, truncated toward zero: a charge of 1.5 costs 15. The
        // Energie setter clamps the result and may report that the sumo is out of energy.
        Stats.Energie -= (int)(10f * ChargeRate());
        m_anim.SetTrigger("Attack");
        // Launches the sumo along its body's up axis. Rebound also removes control for 0.4 s,
        // which blocks the next charge until control returns.
        Rebound(m_body.transform.up, Stats.ReboundForce * ChargeRate());
        m_isCharging = false;
    }
    public void Die()
    {
        m_anim.SetBool("Alive", false);
        // A 10-second control timer keeps Update from giving control back to a dead sumo; Init
        // resets it on respawn.
        m_timeControl = 10f;
        m_haveControl = false;
        m_isAlive = false;
        m_rigid.velocity = Vector2.zero;
        if (Stats.IsPlayer)
        {
            GamesManager.Game.PlayerDeath(GetComponent<Control_Player>());
        } else
        {
            GamesManager.Game.OpponentDeath(gameObject);
        }
    }
    public void ReturnToMenu()
    {
        GamesManager.Game.EndGame();
        StartCoroutine(PlayerDead());
    }
    private IEnumerator PlayerDead()
    {
        // Waits 3 seconds after EndGame before switching to the game-over view, which triggers the
        // end-screen setup in ViewManager.
        yield return new WaitForSeconds(3);
        FindObjectOfType<ViewManager>().GoToView((int)Views.GAMEOVER);
    }

    private void ClearAttacker(SumoController p_sumo)
    {
        for (int i = 0; i != m_attackers.Count; i++)
        {
            if (m_attackers[i].Attacker == p_sumo)
            {
                m_attackers.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// Refreshes the assist timer: any older entry for this attacker is removed, and a new entry
    /// with the full AssistLength is appended.
    /// </summary>
    public void IsAttackedBy(SumoController p_sumo)
    {
        ClearAttacker(p_sumo);
        LastHitSumo lhs = new LastHitSumo(p_sumo, GamesManager.Game.AssistLength);
        m_attackers.Add(lhs);
    }

    public void Rebound(float p_reboundForce)
    {
        // The one-argument form pushes the sumo backward along its body's up axis.
        Rebound(-m_body.transform.up, p_reboundForce);
    }
    public void Rebound(Vector3 p_direction, float p_reboundForce)
    {
        // The particle appears only when the sumo goes from controlled to stunned, so a rebound
        // while already stunned shows no extra burst.
        if (m_haveControl)
        {
            GameObject ps = GameObject.Instantiate(ParticleManager.Instance.BumpGround.gameObject, transform.parent);
            ps.transform.localPosition = transform.localPosition;
        }
        m_haveControl = false;
        m_timeControl = 0.4f;
        m_rigid.AddForce(p_direction * p_reboundForce, ForceMode2D.Impulse);
    }
    public void Hit(SumoController p_target)
    {
        // The attack value is ReboundForce × charge; with 15 × 1, it is 15.
        float a_attack = Stats.ReboundForce * ChargeRate();
        Rebound(a_attack * 0.5f);
        // Overrides the 0.4 s set by Rebound, so the attacker's own recoil only stuns it for 0.1
        // s.
        m_timeControl = 0.1f;
        Vector3 a_dir = p_target.transform.localPosition - transform.localPosition;
        // The target is pushed away along the line between the two sumos, and the push is divided
        // by the target's Resistance: 15 / 4 gives 3.75.
        p_target.Rebound(a_dir.normalized, a_attack / p_target.Stats.Resistance);
        p_target.IsAttackedBy(this);
        GamesManager.Game.OnAttack(this, p_target);
        GameObject ps = GameObject.Instantiate(ParticleManager.Instance.Hit.gameObject, transform.parent);
        // The hit particle is placed halfway between attacker and target.
        ps.transform.localPosition = transform.localPosition + a_dir.normalized * (Vector3.Distance(p_target.transform.localPosition, transform.localPosition)/2); 
        // Both energy changes are truncated. With an attack of 150, the target loses 1 and the
        // attacker gains 0; attacks below 100 cost the target nothing.
        p_target.Stats.Energie -= (int)(a_attack / 100);
        Stats.Energie += (int)(a_attack / 300); // increase attacker Energie
        if (Stats.IsPlayer || p_target.Stats.IsPlayer)
        {
            FollowCamera.Instance.Shake(0.2f);
        }           
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving a trigger tagged "Goal" is reported to GamesManager as going out of bounds.
        if(collision.gameObject.tag == "Goal")
        {
            GamesManager.Game.OutOfBound(this);
        }
    }
}
