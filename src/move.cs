/*
 * Pushes the local player's 2D rigidbody with the arrow keys. Each held key adds a force of 4
 * along its axis in every frame, and opposite keys cancel out. Copies owned by other clients read
 * no input.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class move : NetworkBehaviour {
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

		if (isLocalPlayer)
        {
            if(Input.GetKey(KeyCode.LeftArrow))
            {
                // Held keys add up, so left and up together push with (-4, 4) in the same frame.
                this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-4, 0));
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(4, 0));
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 4));
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -4));
            }
        }
	
	}
}
