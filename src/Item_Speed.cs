/*
 * Speed pickup: adds a SPEED buff, 30 for 10 seconds by default. Only when GainBuff returns true
 * for the player does the sprite go to the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Speed : Item_Collectible
{
    [SerializeField]
    private float m_amount = 30.0f; 
    [SerializeField]
    private float m_time = 10.0f;

    override protected void OnUseItem(SumoController p_user )
    {
        if ( p_user.Stats.GainBuff( BuffTypes.SPEED, m_amount, m_time) && p_user.Stats.IsPlayer )
        {
            AddBuffToBar( GetComponentInChildren<Image>().sprite, ( int )m_amount );
        }

        base.OnUseItem( p_user );
    }
}
