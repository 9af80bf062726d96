/*
 * Shield pickup: adds a timed RESISTANCE buff. Only when GainBuff returns true for the player is
 * the child Image sprite added to the buff bar with the amount as int.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Shield : Item_Collectible
{
    [SerializeField]
    private float m_amount = 2.0f;
    [SerializeField]
    private float m_time = 30.0f;
    

    override protected void OnUseItem( SumoController p_user )
    {
        if ( p_user.Stats.GainBuff( BuffTypes.RESISTANCE, m_amount, m_time ) && p_user.Stats.IsPlayer )
        {
            AddBuffToBar( GetComponentInChildren<Image>().sprite, ( int )m_amount );
        }

        base.OnUseItem( p_user );
    }
}
