/*
 * Parents each networked sumo under the object tagged ContenuArena and copies that object's scale.
 * On copies not owned by the local player, it turns off the stats, controller and player-input
 * components, so only the local player's sumo runs them.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class MultiplayerSumoSpawner : NetworkBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameObject contenu = GameObject.FindGameObjectWithTag("ContenuArena");

        this.gameObject.transform.parent = contenu.transform;
        this.gameObject.transform.localScale = contenu.transform.localScale;
        DesactivateNonLocalControls();
    }

    private void DesactivateNonLocalControls()
    {
        if(!isLocalPlayer)
        {
            this.gameObject.GetComponent<SumoStats>().enabled = false;
            this.gameObject.GetComponent<SumoController>().enabled = false;
            this.gameObject.GetComponent<Control_Player>().enabled = false;
        }
    }
}
