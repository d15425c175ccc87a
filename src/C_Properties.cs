using UnityEngine;

/// <summary>
/// Where one suit's pieces sit on a figure: local positions (mp_) and scales (ms_) of each piece,
/// and the hand item's z rotation.
/// </summary>
[System.Serializable]
public class C_Properties
{
    public Vector3 mp_head, ms_head;
    public Vector3 mp_body, ms_body;
    public Vector3 mp_leg;
    public Vector3 mp_thing, ms_thing;
    public float mr_z;
}
