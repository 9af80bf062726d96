/*
 * Pairs an attacking sumo with a remaining time. Because this is a struct, an entry read from a
 * list is a copy, so SetTimeRemaining or the setters change only that copy until it is written
 * back.
 */
using UnityEngine;

public struct LastHitSumo
{
    private float timeRemaining;
    private SumoController attacker;

    public LastHitSumo( SumoController p_attacker, float p_timeRemaining)
    {
        attacker = p_attacker;
        timeRemaining = p_timeRemaining;
    }

    public void SetTimeRemaining(float p_newTime)
    {
        TimeRemaining = p_newTime;
    }

    public float TimeRemaining
    {
        get
        {
            return timeRemaining;
        }

        set
        {
            timeRemaining = value;
        }
    }

    public SumoController Attacker
    {
        get
        {
            return attacker;
        }

        set
        {
            attacker = value;
        }
    }
}
