/*
 * Shows exactly one screen from the list at a time, chosen by its Views index. Entering the
 * game-over view first asks GamesManager to set up its end screen.
 */
using System.Collections.Generic;
using UnityEngine;

public enum Views
{
    MAIN_MENU = 0,
    INGAME = 1,
    SETTINGS = 2,
    UPGRADES = 3,
    GAMEOVER = 4,
    LEADERBOARD = 5,
    STORE = 6,
}

public class ViewManager : MonoBehaviour
{
    [SerializeField] private List<GameObject> m_views;

    // Start is called before the first frame update
    void Start()
    {
        GoToView((int)Views.MAIN_MENU);
    }

    public void GoToView(int p_view)
    {
        if(p_view == (int)Views.GAMEOVER)
        {
            GamesManager.Instance.SetEndScreen();
        }
        for(int i = 0; i != m_views.Count; ++i)
        {
            // List order must match Views; an index outside the list hides every view.
            m_views[i].SetActive(p_view == i);
        }
    }

}
