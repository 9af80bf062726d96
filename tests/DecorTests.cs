/*
 * Checks the scene's decoration: the flashing Tap to play text, the camera following the player,
 * the decor rotating, the shake offset, and the MessageBox queue showing each message for its
 * length.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorTests : GameTest
{
    [Fact]
    public void TheCameraFollowsAndShakesAndTheDecorationsMove()
    {
        Color a_flash = Get<Text>("TapToPlay").color;
        Do("wait 0.5");
        Assert.NotEqual(a_flash.a, Get<Text>("TapToPlay").color.a);

        // The joystick is pushed up-right for half a second, then released.
        Do("click GamesManager NewGame", "wait 2", "touch 1 1", "wait 0.5", "touch 0 0");
        Transform a_decor = GameObject.Find("Decor").transform;
        float a_angle = a_decor.eulerAngles.z;
        Do("wait 1");
        Vector3 a_camera = GameObject.Find("Arena").transform.localPosition;
        // The Arena is moved opposite to the player, so the player stays centred on screen.
        Assert.Equal(-Player().transform.localPosition.x, a_camera.x, 3);
        Assert.Equal(-Player().transform.localPosition.y, a_camera.y, 3);
        Assert.True(a_camera.x < -10);
        // The decor turns 45 degrees in one second, within one decimal.
        Assert.Equal(a_angle + 45, a_decor.eulerAngles.z, 1);

        FollowCamera.Instance.Shake(1);
        Do("wait 0.5");
        Vector3 a_offset = GameObject.Find("Arena").transform.localPosition + Player().transform.localPosition;
        // After Shake(1), the arena drifts off the player by a nonzero amount of no more than 7.1.
        Assert.InRange(a_offset.magnitude, 0.001f, 7.1f);
    }

    [Fact]
    public void QueuedMessagesShowInTurnForTheirLength()
    {
        MessageBox.Instance.AddMessage("First", 1);
        MessageBox.Instance.AddMessage("Second", 1);

        Do("wait 0.5");
        // Each message shows for one second, so at 0.5 s, 1.5 s and 2.5 s the box holds First,
        // then Second, then nothing.
        Assert.Equal("First", Text("Message"));
        Do("wait 1");
        Assert.Equal("Second", Text("Message"));
        Do("wait 1");
        Assert.Equal(string.Empty, Text("Message"));
    }
}
