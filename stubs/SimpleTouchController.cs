// A plain stand-in of the on-screen touch joystick asset: GetTouchPosition is where the stick is held,
// each axis from -1 to 1, as the host's touch input sets it, and zero once it is released.
using System;
using UnityEngine;

public class SimpleTouchController : MonoBehaviour
{
    public Vector2 GetTouchPosition { get; private set; }

    /// <summary>Holds the stick at the given position; (0, 0) releases it.</summary>
    public void Touch(Vector2 position)
    {
        GetTouchPosition = new Vector2(Math.Clamp(position.x, -1, 1), Math.Clamp(position.y, -1, 1));
    }
}
