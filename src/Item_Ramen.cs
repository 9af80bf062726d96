/*
 * Restores energy as a fraction of the maximum, truncated: 0.25 with a maximum of 90 adds 22.
 */
using UnityEngine;

public class Item_Ramen : Item_Collectible
{
    [SerializeField]
    private float m_energy = 0.25f; 
    
    override protected void OnUseItem(SumoController p_user )
    {
        p_user.Stats.Energie += ( int )( p_user.Stats.EnergieMax * m_energy );

        base.OnUseItem( p_user );
    }
}
