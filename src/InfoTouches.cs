/*
 * Every frame, writes the current touch position of the left and right touch controllers into two
 * text labels, giving an on-screen readout of both sticks.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoTouches : MonoBehaviour
{
    public Text leftText;
    public Text rightText;
    public SimpleTouchController leftController;
    public SimpleTouchController rightController;

    private void Update()
    {
        leftText.text = "Left Touch:\nx: " + leftController.GetTouchPosition.x + "\ny: " + leftController.GetTouchPosition.y;
        rightText.text = "Right Touch:\nx: " + rightController.GetTouchPosition.x + "\ny: " + rightController.GetTouchPosition.y;
    }

}
