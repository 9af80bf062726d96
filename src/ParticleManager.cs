/*
 * Scene singleton exposing two particle systems set in the inspector, BumpGround and Hit. Instance
 * is set by the first object to wake and stays null until that Awake has run.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    static private ParticleManager m_instance;

    [SerializeField]
    private ParticleSystem m_bumpGround;
    [SerializeField]
    private ParticleSystem m_hit;

    static public ParticleManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    public ParticleSystem BumpGround
    {
        get
        {
            return m_bumpGround;
        }
    }

    public ParticleSystem Hit
    {
        get
        {
            return m_hit;
        }
    }

    #region MonoBehaviour

    void Awake()
    {
        if ( m_instance == null )
        {
            m_instance = this;
        }
    }

    void Update()
    {

    }

    #endregion
}
