using UnityEngine;

/// <summary>
/// Marks which top bar entry this object belongs to.
/// </summary>
public class C_TopBarItem : MonoBehaviour
{

    public C_Enums.topItems bar; //the number of screen book, responsible for this object



}
