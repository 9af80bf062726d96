/*
 * Keeps the view centered on the player by moving this object to the negative of the target's
 * local position each frame. A random offset is added while a shake timer runs. Other code reaches
 * it through the static Instance.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    [SerializeField]
    private Transform m_target;
    private static FollowCamera m_instance;
    [SerializeField]
    private float m_shakeTime;
    [SerializeField]
    private Vector3 m_offsetShakeMin = Vector3.zero;
    [SerializeField]
    private Vector3 m_offsetShakeMax = Vector3.zero;
    private Vector3 m_offsetShake = Vector3.zero;

    public static FollowCamera Instance
    {
        get { return m_instance; }
    }

    public void Shake(float p_time)
    {
        // Shakes do not add up. With 0.3 seconds left, Shake(0.2) keeps 0.3.
        m_shakeTime = Mathf.Max(m_shakeTime, p_time);
    }

    // Start is called before the first frame update
    void Awake()
    {
        // The first instance to wake claims the static slot. Later ones still follow the player
        // but are not reachable through Instance.
        if (m_instance == null)
        {
            m_instance = this;
        }
        if (m_target == null)
        {
            m_target = FindObjectOfType<Control_Player>().transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_target == null)
        {
            // The target is searched again whenever it is missing, for example after NewGame
            // replaces the player.
            m_target = FindObjectOfType<Control_Player>().transform;
        }

        if (m_shakeTime > 0)
        {
            m_shakeTime -= Time.deltaTime;
            transform.localPosition = new Vector3(-m_target.localPosition.x + Random.Range(m_offsetShakeMin.x, m_offsetShakeMax.x),
                -m_target.localPosition.y + Random.Range(m_offsetShakeMin.y, m_offsetShakeMax.y), 0);
        }
        else
            transform.localPosition = -m_target.localPosition;
    }
}
