/*
 * Drives the player's sumo from the on-screen joystick each frame. It passes the touch vector to
 * SumoController.Move and turns the body toward the stick. While CanAttack holds, it drains one
 * energy point per DrainEnergie seconds. It also shows energy as a percentage on a slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control_Player : MonoBehaviour
{
    [SerializeField]
    private SumoController m_controller;
    [SerializeField]
    private SimpleTouchController m_joystick;
    [SerializeField]
    private Slider m_energieBar;
    private float m_timerDrain;
    [SerializeField]
    private float m_drainEnergie = 0.09f;

    // Start is called before the first frame update
    void Start()
    {
        m_timerDrain = m_drainEnergie;
        // Missing inspector references are found by object name, so the scene must contain objects
        // with those exact names.
        if (m_joystick == null)
        {
            m_joystick = GameObject.Find("SimpleTouch Joystick").GetComponent<SimpleTouchController>();
        }
        if (m_energieBar == null)
        {
            m_energieBar = GameObject.Find("Slider_Energie").GetComponent<Slider>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        m_controller.Move(m_joystick.GetTouchPosition);

        if (m_joystick.GetTouchPosition != Vector2.zero)
        {
            // The rotation only changes on a nonzero touch, so the last heading is kept when the
            // stick is released.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, m_joystick.Angle() + 180));
        }
        if (m_controller.CanAttack())
        {
            m_timerDrain -= Time.deltaTime;
            // A DrainEnergie of zero or less turns draining off.
            if (m_timerDrain < 0 && m_drainEnergie > 0)
            {
                m_controller.Stats.Energie--;
                m_timerDrain = m_drainEnergie;
            }
        }
        // Example: 30 energy out of a maximum of 60 puts the slider at 50.
        m_energieBar.value = m_controller.Stats.Energie * 100 / m_controller.Stats.EnergieMax;

    }

    public float DrainEnergie
    {
        get { return m_drainEnergie; }
        set { m_drainEnergie = value; }
    }
}
