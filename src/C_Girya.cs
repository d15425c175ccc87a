/*
 * Holds a public busy flag, isBusy, for this object.
 */
using UnityEngine;

public class C_Girya : MonoBehaviour {

  public bool isBusy = false;


}
