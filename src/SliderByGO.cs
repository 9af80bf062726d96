/*
 * Activates the first p_lv objects and hides the rest: with five objects and level 2, only objects
 * 0 and 1 are shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class SliderByGO : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> m_list;

    public void ShowLevel(int p_lv )
    {
        for ( int i = 0; i != m_list.Count; i++ )
        {
            m_list[ i ].SetActive( i < p_lv ? true : false );
        }
    }
}
