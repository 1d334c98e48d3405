using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen stick. Horizontal and Vertical are the finger's offset from the stick's centre
/// (its transform's position) over its radius, kept inside the unit circle.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    public float radius = 100f;
    public AxisOptions axisOptions = AxisOptions.Both;
    public JoystickType joystickType = JoystickType.Fixed;

    private Vector2 input;

    /// <summary>
    /// Fixed keeps the centre where it is; Floating and Dynamic move it to where the touch begins.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            transform.position = new Vector3(eventData.position.x, eventData.position.y, transform.position.z);
        }
        OnDrag(eventData);
    }

    /// <summary>
    /// Dynamic drags the centre along when the finger goes past the radius.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 centre = transform.position;
        float x = axisOptions == AxisOptions.Vertical ? 0f : (eventData.position.x - centre.x) / radius;
        float y = axisOptions == AxisOptions.Horizontal ? 0f : (eventData.position.y - centre.y) / radius;

        float length = (float)Math.Sqrt(x * x + y * y);
        if (length > 1f)
        {
            x /= length;
            y /= length;
            if (joystickType == JoystickType.Dynamic)
            {
                transform.position = centre + new Vector3(x, y, 0) * (length - 1f) * radius;
            }
        }
        input = new Vector2(x, y);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = new Vector2(0f, 0f);
    }
}
