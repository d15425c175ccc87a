/*
 * A draggable money item worth _ekvivalent, driven by C_CashBoxControll: f_ScaleUp plays a pickup
 * clip and records the return point, f_Move eases toward the pointer, and f_returnToStart glides
 * back and clears the controller's held state.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class InpImage : MonoBehaviour {

  /// <summary>
  /// Static, so every item shares one return point, set by the last Start or pickup.
  /// </summary>
  public static Vector3 toStart;
  public static bool make = false;
  
  public int _ekvivalent;

  private Vector3 start_scale;

  public List<AudioClip> ml_clip = new List<AudioClip>();

  void Start() {
    toStart = transform.position; 
    start_scale = transform.localScale;
  }

  // Поднятие image
  public InpImage f_ScaleUp() {
    AudioSource.PlayClipAtPoint(ml_clip[Random.Range(0, 3)], Vector3.zero);
    toStart = transform.position;
    return this;
  }

  // Перемещение image
  public void f_Move() {
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    transform.position = Vector3.Lerp(transform.position, new Vector3(ray.origin.x, ray.origin.y, transform.position.z), Time.deltaTime * 10f);
  }

  // Возвращение на место
  public void f_returnToStart() {
    make = true;
    transform.position = Vector3.MoveTowards(transform.position, toStart, Time.deltaTime * 10f);

    // Within 0.05 units the item counts as home and scale is restored.
    if (Vector3.Distance (transform.position, toStart) < 0.05f) {
      C_CashBoxControll.make = false;
      C_CashBoxControll.image = null;
      transform.localScale = start_scale;
      make = false;
      C_CashBoxControll.play_s = false;
    }
  }
}
