/*
 * Input handler whose touch-down override returns true for every point.
 */
using UnityEngine;

public class TouchBlocker : InputBase
{
    public override bool OnTouchDown (Vector2 point)
    {
        return true;
    }
}
