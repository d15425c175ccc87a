/*
 * Runs a pay-the-price minigame: the player drags money items (InpImage, worth _ekvivalent, with
 * bottom slots for 1, 2, 5 and 10) onto a centre panel until their total matches the target in the
 * text panel. While _done is false, Update runs f_Click for input and f_Blink, which every period
 * seconds pulses the slot that best fits what is still missing. f_Click picks an item by raycast,
 * drags it while the button is held, and on release drops it in the centre or back in its slot;
 * f_TextChange then recounts. Overpaying starts a loop between f_ReturnDelivery and
 * f_TextChangeDelivery that hands back change piece by piece, and an exact total, direct or after
 * change, runs f_NextScene. The held item and drag flags are statics shared with InpImage.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FenveFen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms.GameCenter;

public class C_CashBoxControll : MonoBehaviour {
  
  private Ray m_ray;
  private RaycastHit m_RaycastHit;
  /// <summary>
  /// Item being dragged, or null; static so InpImage.f_returnToStart can clear it.
  /// </summary>
  public static InpImage image = null;

  /// <summary>
  /// make blocks new picks and makes f_Click pull the held item home each frame; play_s is set here
  /// and cleared by InpImage.
  /// </summary>
  public static bool make;
  public static bool play_s;
  public static bool _done;
  public static int _money;

  /// <summary>
  /// mv_TextPanel children: 0 current sum, 1 comparison sign, 2 target. mv_BottomPanel child 0
  /// holds slots 0 to 3 for values 1, 2, 5 and 10.
  /// </summary>
  public GameObject mv_TextPanel, mv_CentrePanel, mv_BottomPanel, mv_DeliverySpawn, mv_WellDone;
  /// <summary>
  /// ml_money prefabs use the same index order; ml_clip needs at least seven clips: 0 for success,
  /// 1 to 6 for change sounds.
  /// </summary>
  public List<GameObject> ml_money = new List<GameObject>();
  public List<AudioClip> ml_clip = new List<AudioClip>();

  private float time;
  public float period;
  
  void Start () {
    time = Time.time;

    // The numbers live only in TextMesh text; later code reads the target back with int.Parse.
    mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text = _money.ToString();
  }
	
  void Update () {
    if (!_done) {
      f_Click();
      f_Blink();
    }
  }

  private void f_Blink() {

    // rest is what is still missing, and the largest value not above it pulses. Example: target
    // 17, sum 5, rest 12, so the 10 slot grows to 1 and shrinks back to 0.8; a rest of zero or
    // less pulses nothing.
    if(Time.time > time + period) {
      int rest = (int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text) - int.Parse(mv_TextPanel.transform.GetChild(0).GetComponent<TextMesh>().text));   // Переменная для хранения как далеко ушли от значения
      time = Time.time;
      if (rest >= 10) {   // Если 10 и больше
        mv_BottomPanel.transform.GetChild(0).GetChild(3).transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.Linear).OnComplete(()=>{
          mv_BottomPanel.transform.GetChild(0).GetChild(3).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
        } );

      }
      else if(rest >= 5 && rest < 10) {   // если 5 и больше, но меньше 10

        mv_BottomPanel.transform.GetChild(0).GetChild(2).transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.Linear).OnComplete(()=>{
          mv_BottomPanel.transform.GetChild(0).GetChild(2).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
        } );
      }
      else if(rest >= 2 && rest < 5) {   // Если 2 и больше, но меньше 5

        mv_BottomPanel.transform.GetChild(0).GetChild(1).transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.Linear).OnComplete(()=>{
          mv_BottomPanel.transform.GetChild(0).GetChild(1).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
        } );
      }

      if(rest == 1) {   // Если проета на 1

        mv_BottomPanel.transform.GetChild(0).GetChild(0).transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.Linear).OnComplete(()=>{
          mv_BottomPanel.transform.GetChild(0).GetChild(0).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
        } );
      }
    }
  }
  
  private void f_Click() {

    // New picks ignore clicks over UI and are blocked while make is set.
    if (!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown (0) && !make) {  // Если нажали ппмку, а image пустой
      m_ray = Camera.main.ScreenPointToRay (Input.mousePosition);  // Записываем то, на что нажали

      if (Physics.Raycast (m_ray, out m_RaycastHit, 100)) {
          
        // A collider tagged back leaves for the main menu; any other hit is expected to carry an
        // InpImage, whose f_ScaleUp records its position as the return point.
        if (m_RaycastHit.collider.CompareTag ("back")) {
          SceneLoader.Instance.SwitchToScene (Scenes.MainMenu, SceneLoader.TransitionMethod.Default);
        }
        else {

          image = m_RaycastHit.collider.GetComponent<InpImage>().f_ScaleUp();
        }
      }
    }

    if (image != null && Input.GetMouseButton (0)) image.f_Move();   // Пока кнопка зажата, image следует за мышкой
    if (Input.GetMouseButtonUp (0)) {   // Если мышка поднялась
      if (image != null) {   // Если image заполнен
        RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);

        // Within 15 units of the centre panel the item joins the payment; integer Random.Range(-3,
        // 3) gives an x of -3 to 2.
        if (Vector3.Distance(image.transform.position, mv_CentrePanel.transform.position) < 15) {

          image.gameObject.transform.parent = mv_CentrePanel.transform;
          image.transform.localPosition = new Vector3(Random.Range(-3, 3), Random.Range(-0.5f, 0.5f), 0);
          image = null;
          f_TextChange();
        }

        else {
          // Otherwise it goes back to the slot for its value; any other value keeps its current
          // parent but still gets the small random offset.
          switch (image._ekvivalent) {
            case 1:   // Если ₽ 1
              image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(0).transform;
            break;
            case 2:   // Если ₽ 2
              image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(1).transform;
            break;
            case 5:   // Если ₽ 5
              image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(2).transform;
            break;
            case 10:   // Если ₽ 10
              image.gameObject.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(3).transform;
            break;
          }

          image.gameObject.transform.localPosition = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
          make = false;   // make = false
          image = null;   // Опустошаем image
          f_TextChange();
        }
      }

      if(make && !play_s) {
        play_s = true;
      }
    }

    // f_returnToStart moves the held item back each frame and, on arrival, clears make, image and
    // play_s.
    if(make){
      image.f_returnToStart();
    }
  }

  private void f_TextChange() {
    // Задаем начальный цвет
    mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.yellow;
    // Переменная для подсчета денег
    int summ = 0;

    // Высчитываем сумму денег
    for (int i = 0; i < mv_CentrePanel.transform.childCount; i++) {
      summ += mv_CentrePanel.transform.GetChild(i).GetComponent<InpImage>()._ekvivalent;
    }

    // меняем значение
    mv_TextPanel.transform.GetChild(0).GetComponent<TextMesh>().text = summ.ToString();

    // Example: target 7, centre holds 5 and 5, sum 10: red ">", input stops and 3 is paid back as
    // change.
    if(summ > int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text)) {   // Если больше проделать
      _done = true;
      mv_TextPanel.transform.GetChild(1).GetComponent<TextMesh>().text = ">";
      mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.red;
      f_ReturnDelivery(summ - int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text));
    }
    else if (summ < int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text)) {   // Если меньше проделать
      mv_TextPanel.transform.GetChild(1).GetComponent<TextMesh>().text = "<";
      mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.yellow;
    }
    else {   // Если положили ровно проделать, то все хорошо, запускаем покатушки
      _done = true;
      mv_TextPanel.transform.GetChild(1).GetComponent<TextMesh>().text = "=";
      mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.green;
      StartCoroutine("f_NextScene");
    }
  }

  private IEnumerator f_NextScene() {
    AudioController.PlaySound(ml_clip[0], Vector3.zero);

    SpriteRenderer well = mv_WellDone.GetComponent<SpriteRenderer>();
    // Alpha rises 0.02 per step, about 50 steps, each at least one frame long.
    while(well.color.a < 1f) {
      well.color += new Color(0, 0, 0, 0.02f);
      yield return new WaitForSeconds(0.005f);
    }
    yield return new WaitForSeconds(1);
    // _done is static and outlives the scene, so it is cleared before switching, or the next cash
    // box would ignore input.
    _done = false;

    SceneLoader.Instance.SwitchToScene(Scenes.ride_from_shop, SceneLoader.TransitionMethod.Default);
  }

  // Функция сдачи
  private void f_ReturnDelivery(int delivery) {
    GameObject temp;
    // Each call returns one piece, the largest not above delivery. Reparenting keeps the spawn's
    // world position, so the local move to zero flies the piece into its slot over 1 s; on
    // completion the remainder goes to f_TextChangeDelivery, which calls back here until it
    // reaches 0.
    if (delivery >= 10) {
      temp = Instantiate(ml_money[3]);
      temp.transform.parent = mv_DeliverySpawn.transform;
      temp.transform.localPosition = Vector3.zero;
      temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(3);
      temp.transform.localScale = Vector3.one;
      temp.transform.DOLocalMove(Vector3.zero, 1f).OnComplete(()=>{
        delivery -= 10;
        f_TextChangeDelivery(delivery);
        // Integer Random.Range(4, 7) picks clip 4, 5 or 6; pieces of 2 and 1 use clips 1 to 3.
        AudioController.PlaySound(ml_clip[Random.Range(4, 7)], Vector3.zero);
      });
    }
    else if (delivery >= 5 && delivery < 10) {
      temp = Instantiate(ml_money[2]);
      temp.transform.parent = mv_DeliverySpawn.transform;
      temp.transform.localPosition = Vector3.zero;
      temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(2);
      temp.transform.localScale = Vector3.one;
      temp.transform.DOLocalMove(Vector3.zero, 1f).OnComplete(()=>{
        delivery -= 5;
        f_TextChangeDelivery(delivery);
        AudioController.PlaySound(ml_clip[Random.Range(4, 7)], Vector3.zero);
      });
    }
    else if (delivery >= 2 && delivery < 5) {
      temp = Instantiate(ml_money[1]);
      temp.transform.parent = mv_DeliverySpawn.transform;
      temp.transform.localPosition = Vector3.zero;
      temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(1);
      temp.transform.localScale = Vector3.one;
      temp.transform.DOLocalMove(Vector3.zero, 1f).OnComplete(()=>{
        delivery -= 2;
        f_TextChangeDelivery(delivery);
        AudioController.PlaySound(ml_clip[Random.Range(1, 4)], Vector3.zero);
      });
    }
    else if (delivery == 1) {
      temp = Instantiate(ml_money[0]);
      temp.transform.parent = mv_DeliverySpawn.transform;
      temp.transform.localPosition = Vector3.zero;
      temp.transform.parent = mv_BottomPanel.transform.GetChild(0).GetChild(0);
      temp.transform.localScale = Vector3.one;
      temp.transform.DOLocalMove(Vector3.zero, 1f).OnComplete(()=>{
        delivery -= 1;
        f_TextChangeDelivery(delivery);
        AudioController.PlaySound(ml_clip[Random.Range(1, 4)], Vector3.zero);
      });
    }
  }

  private void f_TextChangeDelivery(int delivery) {
    // Если положили ровно проделать, то все хорошо, запускаем покатушки
    if (delivery == 0) {
      mv_TextPanel.transform.GetChild(0).GetComponent<TextMesh>().text = (int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text) + delivery).ToString();
      _done = true;
      mv_TextPanel.transform.GetChild(1).GetComponent<TextMesh>().text = "=";
      mv_TextPanel.GetComponent<SpriteRenderer>().color = Color.green;
      StartCoroutine("f_NextScene");
    }
    else {  //Если денег больше чем надо, то возвращаем сдачу
      // The shown sum is target plus change still owed. Example: target 7, paid 10: after 2 comes
      // back it shows 8, after 1 more it shows 7 and the round ends.
      mv_TextPanel.transform.GetChild(0).GetComponent<TextMesh>().text = (int.Parse(mv_TextPanel.transform.GetChild(2).GetComponent<TextMesh>().text) + delivery).ToString();
      f_ReturnDelivery(delivery);
    }
  }

  // Анимация кнопок
  private void f_ScaleDown10() {
    // Each f_ScaleDown tweens one slot back to f_Blink's 0.8 rest scale.
    mv_BottomPanel.transform.GetChild(0).GetChild(3).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
  }

  private void f_ScaleDown5() {
    mv_BottomPanel.transform.GetChild(0).GetChild(2).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
  }

  private void f_ScaleDown2() {
    mv_BottomPanel.transform.GetChild(0).GetChild(1).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
  }

  private void f_ScaleDown1() {
    mv_BottomPanel.transform.GetChild(0).GetChild(0).transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.Linear);
  }
}
