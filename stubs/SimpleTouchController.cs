// Stand-in for the touch joystick asset (SimpleTouchController): the host feeds it the finger's
// offset from the joystick centre.
using UnityEngine;

public class SimpleTouchController : MonoBehaviour
{
    private Vector2 m_touchPosition;

    /// <summary>
    /// The finger's offset from the centre, at most 1 long; zero when lifted.
    /// </summary>
    public Vector2 GetTouchPosition
    {
        get { return m_touchPosition; }
    }

    /// <summary>
    /// Clockwise from straight down, 0 to 360 degrees.
    /// </summary>
    public float Angle()
    {
        float a_angle = Mathf.Atan2(m_touchPosition.x, -m_touchPosition.y) * Mathf.Rad2Deg;
        return a_angle < 0 ? a_angle + 360 : a_angle;
    }

    /// <summary>
    /// The host's side: puts the finger at an offset, clamped to length 1.
    /// </summary>
    public void Touch(Vector2 p_offset)
    {
        m_touchPosition = p_offset.magnitude > 1 ? p_offset.normalized : p_offset;
    }
}
