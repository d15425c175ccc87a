using UnityEngine;

/// <summary>
/// The same placement as C_Properties plus the boots' scale, which the sample figures also set.
/// </summary>
[System.Serializable]
public class C_FamilyProperties : C_Properties
{
    public Vector3 ms_leg;
}
