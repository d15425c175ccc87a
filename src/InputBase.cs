using UnityEngine;

/// <summary>
/// A touch handler on a collider; the run level asks it first about a tap on it.
/// </summary>
public class InputBase : MonoBehaviour
{
    /// <summary>
    /// True means the touch is handled and goes no further.
    /// </summary>
    public virtual bool OnTouchDown (Vector2 point)
    {
        return false;
    }
}
