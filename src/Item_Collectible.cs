/*
 * A pickup item. When an object tagged "Sumo" collides with it, it calls OnUseItem, which
 * subclasses override to apply their effect before calling this base version. The base version
 * spawns the optional particle at the item's spot, reports the use to the game, then destroys the
 * item.
 */
using UnityEngine;

public class Item_Collectible : MonoBehaviour
{
    [SerializeField]
    private GameObject m_particleOnUse;

    private void OnCollisionEnter2D( Collision2D collision )
    {
        if ( collision.gameObject.tag == "Sumo" )
        {
            OnUseItem( collision.gameObject.GetComponent<SumoController>() );
        }
    }

    virtual protected void OnUseItem( SumoController p_user )
    {
        if ( m_particleOnUse != null )
        {
            GameObject particle = Instantiate( m_particleOnUse );
            // The particle gets the item's parent, so copying localPosition puts it where the item
            // was; its scale is reset to one.
            particle.transform.SetParent( transform.parent );
            particle.transform.localPosition = transform.localPosition;
            particle.transform.localScale = Vector3.one;
        }
        GamesManager.Game.OnItemUsed( p_user, this );

        Destroy( gameObject );
    }

    /// <summary>
    /// Looks up the scene's BuffBar on every call.
    /// </summary>
    public void AddBuffToBar(Sprite p_image, int p_bonus)
    {
        FindObjectOfType<BuffBar>().AddBuffToBar( p_image, p_bonus );
    }
}
