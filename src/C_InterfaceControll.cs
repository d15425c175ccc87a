/*
 * Button handlers step C_Scene3Controll.Instance.speed by one, kept within 1 to 10.
 */
using UnityEngine;

public class C_InterfaceControll : MonoBehaviour {

  public void f_SpeedUp() {
      if(C_Scene3Controll.Instance.speed < 10) C_Scene3Controll.Instance.speed++;
    }
  public void f_SpeedDown() {
      if(C_Scene3Controll.Instance.speed > 1) C_Scene3Controll.Instance.speed--;
    }
}
