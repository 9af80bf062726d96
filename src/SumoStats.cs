/*
 * Holds a sumo's base stats and a list of timed buffs. Each public stat getter adds the summed
 * amounts of matching buffs to its base value. Update counts every buff down, drops the expired
 * ones, and for the player mirrors each removal on the BuffBar. Energy is clamped between zero and
 * EnergieMax, and GamesManager is told whenever an assignment lands on zero. Start fixes whether
 * this is the player, based on whether a Control_Player is present, and fills energy to its
 * maximum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct Buff
{
    public BuffTypes m_type;
    public float m_amount;
    public float m_timeLeft;

    public Buff(BuffTypes p_buff, float p_amount, float p_length)
    {
        m_type = p_buff;
        m_amount = p_amount;
        m_timeLeft = p_length;
    }
}

public enum BuffTypes
{
    ENERGY = 0,
    DAMAGE = 1,
    CHARGERATE = 2,
    SPEED = 3,
    RESISTANCE = 4,
}

public class SumoStats : MonoBehaviour
{
    /// <summary>
    /// Stays at zero until Start fills it to the maximum.
    /// </summary>
    private int m_ep = 0;

    [SerializeField] private int m_epMax = 100;
    [SerializeField] private float m_speed = 10;
    [SerializeField] private float m_resistance = 4;
    [SerializeField] private float m_reboundForce = 15;
    [SerializeField] private float m_maxTempsRecharge = 2;
    [SerializeField] private float m_chargeSpeed = 1;
    [SerializeField] private List<Buff> m_buffs = new List<Buff>();
    private bool m_isPlayer = false;

    void Start()
    {
        m_ep = m_epMax;
        m_isPlayer = GetComponent<Control_Player>() != null ? true : false;
    }

    void Update()
    {
        for(int i = 0; i != m_buffs.Count; ++i)
        {
            // Buff is a struct, so the entry is rebuilt with the reduced time and written back
            // whole.
            m_buffs[i] = new Buff(m_buffs[i].m_type, m_buffs[i].m_amount, m_buffs[i].m_timeLeft - Time.deltaTime);
            if(m_buffs[i].m_timeLeft <= 0)
            {
                m_buffs.RemoveAt(i);
                // Only the player's buffs stand on the bar.
                if (m_isPlayer)
                {
                    FindObjectOfType<BuffBar>().RemoveBuffFromBar(i);
                }
                // Steps back so the entry that shifted into slot i is checked too.
                --i;
            }
        }
    }

    public bool IsPlayer
    {
        get{ return m_isPlayer; }
    }
    public float ReboundForce
    {
        get{ return m_reboundForce + BuffBonus(BuffTypes.DAMAGE); }
        set{ m_reboundForce = value; }
    }
    public float MaxTempsRecharge
    {
        // Unlike the other stats, this one has no buff type and is never buffed.
        get{ return m_maxTempsRecharge; }
        set{ m_maxTempsRecharge = value; }
    }
    public int Energie
    { 
        get{ return m_ep; }
        set{ 
            // For example, with a maximum of 100, setting 120 stores 100 and setting -5 stores 0.
            // Every assignment that ends at 0 reports again, even if energy was already 0.
            m_ep = Mathf.Clamp(value, 0, EnergieMax);
            if(m_ep == 0)
            {
                GamesManager.Game.OutOfEnergy(GetComponent<SumoController>());
            }
        }
    }
    public int EnergieMax
    {
        // The ENERGY bonus is truncated before it is added: a base of 100 plus a bonus of 12.7
        // gives 112.
        get{ return m_epMax + (int)BuffBonus(BuffTypes.ENERGY); }
        set{ m_epMax = value; }
    }
    public float Speed
    {
        get { return m_speed + BuffBonus(BuffTypes.SPEED); }
        set{ m_speed = value; }
    }
    public float Resistance
    {
        get { return m_resistance + BuffBonus(BuffTypes.RESISTANCE); }
        set{ m_resistance = value; }
    }
    public float ChargeSpeed
    {
        get { return m_chargeSpeed + BuffBonus(BuffTypes.CHARGERATE); }
        set{ m_chargeSpeed = value; }
    }

    /// <summary>
    /// Sums every active buff of the given type, so several entries stack; with none, the result is
    /// 0.
    /// </summary>
    protected float BuffBonus(BuffTypes p_buff)
    {
        float a_amount = 0;
        for(int i = 0; i != m_buffs.Count; ++i)
        {
            if(m_buffs[i].m_type == p_buff)
            {
                a_amount += m_buffs[i].m_amount;
            }
        }
        return a_amount;
    }

    /// <summary>
    /// A buff with the same type and the same amount extends the existing entry and returns false.
    /// A different amount of the same type, for example SPEED 2 while SPEED 3 is active, is added
    /// as a separate entry, returns true, and stacks in BuffBonus.
    /// </summary>
    public bool GainBuff(BuffTypes p_buff, float p_amount, float p_length)
    {
        for (int i = 0; i != m_buffs.Count; ++i)
        {
            if (m_buffs[i].m_type == p_buff)
            {
                if (m_buffs[i].m_amount == p_amount)
                {
                    m_buffs[i] = new Buff(m_buffs[i].m_type, m_buffs[i].m_amount, m_buffs[i].m_timeLeft + p_length);
                    return false;
                }
            }
        }

        Buff a_buff = new Buff(p_buff, p_amount, p_length);
        m_buffs.Add(a_buff);
        return true;
    }

}
