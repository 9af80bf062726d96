/*
 * Spins the object every frame by m_axes degrees per second, scaled by frame time.
 */
using UnityEngine;

public class RotateGameObject : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_axes;

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate( m_axes * Time.deltaTime );
    }
}
