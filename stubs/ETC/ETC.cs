// Replacement for the touch-control kit: a joystick with two axes whose values the player's
// stick sets (the host's `joystick x y`), that turns and moves the object tagged Player at the
// axes' speeds each frame; a button; and the lookup of live controls by name.
using System.Linq;
using UnityEngine;

public sealed class ETCAxis
{
    /// <summary>Degrees a second for the turning axis, units a second for the moving one.</summary>
    public float speed;

    /// <summary>Where the stick stands on this axis, -1 to 1.</summary>
    public float axisValue;
}

public sealed class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();

    private void Update()
    {
        GameObject controlled = GameObject.FindGameObjectsWithTag("Player").FirstOrDefault();
        if (controlled != null)
        {
            controlled.transform.Rotate(Vector3.up, axisX.axisValue * axisX.speed * Time.deltaTime);
            controlled.transform.Translate(Vector3.forward * (axisY.axisValue * axisY.speed * Time.deltaTime));
        }
    }
}

public sealed class ETCButton : MonoBehaviour
{
}

public static class ETCInput
{
    public static ETCJoystick GetControlJoystick(string controlName) => Find<ETCJoystick>(controlName);

    public static ETCButton GetControlButton(string controlName) => Find<ETCButton>(controlName);

    private static T Find<T>(string controlName) where T : MonoBehaviour
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == controlName);
    }
}
