/*
 * Shows a countdown clock for the round timed by C_Scene3Controll. Start plays a looping track;
 * once the time since mv_start_game_time reaches the last _attention_time seconds of mv_gametime,
 * Update switches to a second looping clip and starts f_Attention's pulse. The coroutine f_Rotate
 * turns the hand (child 2) and fills the dial (child 1) by 1/mv_gametime each second, so both
 * complete in mv_gametime seconds; _stop halts all of it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class C_Clock : MonoBehaviour {

  public static C_Clock Instance;
  public bool _attention = false;
  public bool _stop;
  public float _attention_time;

  public List<AudioClip> ml_clips = new List<AudioClip>();
  private AudioSource mainAudioSource;

  void Awake () {
    mainAudioSource = GetComponent<AudioSource>();
  }

  public void Start() {
    Instance = this;
    
    AudioController.PlayStream(mainAudioSource, ml_clips[0], true);
  }

  void Update() {
    // _attention keeps this switch to a single time.
    if(!_stop && !_attention && Time.time - C_Scene3Controll.Instance.mv_start_game_time > C_Scene3Controll.Instance.mv_gametime - _attention_time) {
      AudioController.PlayStream(mainAudioSource, ml_clips[1], true);
      _attention = true;
      f_Attention();

    }
  }

  // Coroutine
  public IEnumerator f_Rotate() {
    float angleStep = 360f / C_Scene3Controll.Instance.mv_gametime;
    float fillStep = 1f / C_Scene3Controll.Instance.mv_gametime;

    Image tempImage = transform.GetChild(1).GetComponent<Image>();
    var tempTransform = transform.GetChild(2);

    while(!_stop && tempImage.fillAmount < 1) {
      tempTransform.localEulerAngles -= new Vector3(0, 0, angleStep);
      tempImage.fillAmount += fillStep;
      yield return new WaitForSeconds(1f);
    }
  }

  float duration = 0.5f;
  public void f_Attention() {
    var start = new Vector3(0.4f, 0.4f, 0.4f);
    transform.DOScale(start + start * 0.1f, duration).SetEase(Ease.Linear).OnComplete(()=> {
      // After the first grow the scale is 0.44, not 0.4, so later cycles use 1 s.
      if (transform.localScale.x != start.x) {
        duration = 1f;
      }
      transform.DOScale(start - start * 0.1f, 1f).SetEase(Ease.Linear).OnComplete(()=>{
        if(!_stop && transform.GetChild(1).GetComponent<Image>().fillAmount < 1)
        f_Attention();
      });
    });
  }
}
