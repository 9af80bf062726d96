/*
 * Turns a 2D direction into degrees in [0, 360), with 0 pointing down: (1,0) gives 90, and (-1,0)
 * gives -90, which becomes 270.
 */
using UnityEngine;

public class Mathematique
{
    public static float Angle( Vector2 p_vector2 )
    {
        if ( p_vector2.x < 0 )
            return 360 - ( Mathf.Atan2( p_vector2.x, -p_vector2.y ) * Mathf.Rad2Deg * -1 );
        else
            return Mathf.Atan2( p_vector2.x, -p_vector2.y ) * Mathf.Rad2Deg;
    }
}
