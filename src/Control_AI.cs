/*
 * Steers an AI sumo and decides when it attacks. Each frame it faces its target, or the arena
 * origin when it has none and has strayed, then moves forward. Trigger enter and exit keep a count
 * of sumos in range. When that count is above zero, the controller allows an attack and the
 * cooldown has run out, it retargets, charges an attack and restarts the cooldown. Start scales
 * its rebound force and MaxTempsRecharge by one shared random factor so AIs differ.
 */
using UnityEngine;

public class Control_AI : MonoBehaviour
{

    [SerializeField]
    private SumoController m_controller;

    private float m_angleLooking = 0;

    private Transform m_target;
    /// <summary>
    /// Number of Sumo-tagged colliders inside this object's trigger; attacks start only while it is
    /// above zero.
    /// </summary>
    private int nbTarget;

    /// <summary>
    /// Seconds left before the next attack may start; it counts down each frame.
    /// </summary>
    private float m_timeRecharge = 0;

    [SerializeField]
    private float m_timerRecharge = 5;
    [SerializeField]
    private float m_randomReboundForce = 0.15f;

    // Use this for initialization
    void Start()
    {

        m_angleLooking = this.transform.rotation.eulerAngles.z;
        m_target = NearestSumo();

        // With the default 0.15 the factor is drawn between 0.85 and 1.15.
        var newForce = Random.Range(1 - m_randomReboundForce, 1 + m_randomReboundForce);
        m_controller.Stats.ReboundForce *= newForce;
        m_controller.Stats.MaxTempsRecharge *= newForce;
    }

    // Update is called once per frame
    void Update()
    {
        // With no target, the AI turns toward the arena origin only once it is more than 100 units
        // from it; closer in, it keeps its heading.
        if (m_target != null)
        {
            this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathematique.Angle(m_target.localPosition - this.transform.localPosition) + 180));
        }
        else if (Vector3.Distance(transform.localPosition, Vector3.zero) > 100)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathematique.Angle(Vector3.zero - this.transform.localPosition) + 180));
        }
        // It moves forward along its facing every frame, with or without a target.
        m_controller.Move(this.transform.up);

        if (m_timeRecharge > 0)
        {
            m_timeRecharge -= Time.deltaTime;
        }

        if (nbTarget > 0 && m_controller.CanAttack() && m_timeRecharge <= 0)
        {
            // It retargets right before charging, so the next frames turn it toward whoever is
            // nearest now.
            m_target = NearestSumo();
            m_controller.ChargeAttack();

            m_timeRecharge = m_timerRecharge;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Sumo")
        {
            nbTarget++;
            m_target = NearestSumo();
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Sumo")
        {
            nbTarget--;
        }
    }

    public virtual Transform NearestSumo()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Sumo");
        Transform closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;

        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance && go != this.gameObject && go.GetComponent<SumoController>().IsAlive)
            {
                distance = curDistance;
                closest = go.transform;
            }
        }

        // The limit is on squared distance, so sumos farther than about 224 units give null; with
        // no valid sumo the distance stays infinite and also gives null.
        if (distance > 50000)
        {
            return null;
        }

        return closest;
    }
}
