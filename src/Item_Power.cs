/*
 * Damage pickup: adds a timed DAMAGE buff to the user. Only when GainBuff returns true for the
 * player does the child Image sprite go to the buff bar, with the amount truncated to int.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Power : Item_Collectible
{
    [SerializeField]
    private float m_amount = 5.0f; 
    [SerializeField]
    private float m_time = 30.0f;
    
    override protected void OnUseItem( SumoController p_user )
    {
        if ( p_user.Stats.GainBuff( BuffTypes.DAMAGE, m_amount, m_time) && p_user.Stats.IsPlayer )
        {
            AddBuffToBar( GetComponentInChildren<Image>().sprite, ( int )m_amount );
        }

        base.OnUseItem( p_user );
    }
}
