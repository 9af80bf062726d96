using UnityEngine;

public class AttackTest : MonoBehaviour {

    private SumoController m_sumo;

	// Use this for initialization
	void Start () {
        m_sumo = GetComponentInParent<SumoController>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Any collision with an object tagged "Sumo" counts as a hit by the parent pusher.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Sumo")
        {
            m_sumo.Hit(collision.gameObject.GetComponent<SumoController>());
        }
    }
}
