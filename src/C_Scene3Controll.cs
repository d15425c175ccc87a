/*
 * Runs one timed shop round. Shelves of clothing pieces scroll left past mv_Peppa and mv_George,
 * and the player taps pieces to dress mv_Peppa; collecting all four needed parts sends the outfit
 * to the checkout and then switches scenes. Start builds the half-size design lists and f_Init
 * fills the item and weight pools and lays out the floor, tule and two bar rows; f_StartAnimation
 * then sets firstClick, so Update launches f_Play. While the round runs, Update calls input,
 * recycling, scrolling and the throw-down each frame, gated by game_over and the time elapsed
 * since mv_start_game_time. Shelf pieces are pooled objects moved between the pool containers and
 * bar cells, with isBusy marking the ones in use. ml_need_obj holds the four collected flags that
 * f_Finish checks. The round ends either by timeout through f_End, or by full collection through
 * f_EndProperty, f_ShowTask and f_SendItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using FenveFen;

/// <summary>
/// Inspector fields configure the round. The counts and sprite lists below must be filled before
/// Start, because f_Init and the fill routines index them without checks.
/// </summary>
public class C_Scene3Controll : MonoBehaviour
{
    //время игры
    public float mv_gametime;
    //процент появления нужной вещи
    [Range(0, 1)]
    public float mv_frequency_need_items;

    /// <summary>
    /// Parents of the bottom and top bar rows; f_Init and f_ExchangeController place bars in their
    /// local space.
    /// </summary>
    public GameObject mv_BottomBar;
    public GameObject mv_TopBar;
    /// <summary>
    /// Floor copies live under the container, and each one takes the template's world y as its
    /// local y.
    /// </summary>
    public GameObject mv_Floor_Container;
    public GameObject mv_Floor;
    /// <summary>
    /// Tule copies follow the same pattern as the floor, with their own container and template
    /// height.
    /// </summary>
    public GameObject mv_Tule_Container;
    public GameObject mv_Tule;

    /// <summary>
    /// Copied mv_count_items times into the item pool. Each copy needs a C_StoreItem, a
    /// SpriteRenderer, and a first child with its own SpriteRenderer and Animator, because every
    /// fill and retire step touches all of them.
    /// </summary>
    public GameObject mv_TemplateObj;
    /// <summary>
    /// Inactive until f_Play and deactivated again in f_EndProperty; f_Pause toggles only its first
    /// child.
    /// </summary>
    public GameObject mainCanvas;
    //объект движения
    public GameObject mv_MoveGmo;

    /// <summary>
    /// Scroll speed in units per second, used by f_MoveController. f_Pause zeroes it and restores
    /// it, the timeout branch sets it to 3, and f_NextLevel sets it to 0.
    /// </summary>
    public float speed;
    /// <summary>
    /// Both characters are driven by on/off animation flags through f_Animation. mv_George's
    /// Animator sits on its first child.
    /// </summary>
    public C_Person mv_Peppa;
    public C_Person mv_George;
    /// <summary>
    /// Its _move flag is set once all four parts are collected. Its text shows the running price in
    /// f_SendItem, and its children 0 and 1 receive the flying pieces.
    /// </summary>
    public C_CheckOut mv_CheckOut;
    /// <summary>
    /// Slot i receives a copy of list entry i. A slot's frame renderer is shown while that part is
    /// collected: 0 headdress, 1 body, 2 hand, 3 boots.
    /// </summary>
    public C_PatternClose mv_PanelItem;
    public C_Clock mv_Clock;

    /// <summary>
    /// Template for the weight pool. Weights are tagged "girya" and carry C_Girya, which the press
    /// handler and the top fills test.
    /// </summary>
    public GameObject mv_Girya;
    //объект затемнения после клика по переключателю
    public GameObject mv_Dark;
    //объект жирафа
    public GameObject mv_Giraff;
    //объект с которым взаимодействуют в конце уровня
    public GameObject mv_Cassa;

    //объект с требованиями по костюму
    public GameObject mv_List;

    //кол-во полов
    public int mv_count_floor;
    //кол-во висячих элементов
    public int mv_count_tule;
    //количестов линий нижних элементов
    public int mv_count_bottom;
    //количестов линий верхних элементов
    public int mv_count_top;
    //кол-во вещей в пуле
    public int mv_count_items;
    //кол-во гирь
    public int mv_count_giryas;

    //переключатель
    public C_Switcher mv_switcher;

    //пул элементов верхних линий
    public List<Sprite> ml_Top1Items = new List<Sprite>();
    /// <summary>
    /// Full design lists, one per top bar type. Sprite names are split on '_', with the suit number
    /// first and the body-part code third; f_FindSprite looks names up across all six lists.
    /// </summary>
    public List<Sprite> ml_Top2Items = new List<Sprite>();
    public List<Sprite> ml_Top3Items = new List<Sprite>();
    public List<Sprite> ml_Top4Items = new List<Sprite>();
    public List<Sprite> ml_Top5Items = new List<Sprite>();
    //пул элементов нижней линии
    public List<Sprite> ml_BottomItems = new List<Sprite>();

    //половина пула
    List<Sprite> ml_Top1Half = new List<Sprite>();
    /// <summary>
    /// Half lists are drawn once in Start. Shelves pick their regular designs from these, so a
    /// round shows only about half of each bar type's designs.
    /// </summary>
    List<Sprite> ml_Top2Half = new List<Sprite>();
    List<Sprite> ml_Top3Half = new List<Sprite>();
    List<Sprite> ml_Top4Half = new List<Sprite>();
    List<Sprite> ml_Top5Half = new List<Sprite>();
    List<Sprite> ml_BottomHalf = new List<Sprite>();
    //бары нижней линии
    public List<GameObject> ml_BottomBars = new List<GameObject>();
    //бары верхних линий
    public List<GameObject> ml_TopBars = new List<GameObject>();
    //необходимая вещь false - если не нужна, true - если нужна
    public List<bool> ml_need_obj = new List<bool>();
    //бежит первый клик 
    private bool firstClick;
    //список созданных объеков
    public List<GameObject> ml_InstanceObject = new List<GameObject>();
    //объекты находящиеся рядом с Георгием в данный момент
    List<GameObject> _nearObj = new List<GameObject>();
    //скорость передвижения
    private float _curSpeed;
    //доступо попрыгать
    bool jump_access = true;
    /// <summary>
    /// Starts true, so Update does nothing until f_Play clears it. Pause, timeout and f_EndProperty
    /// set it again.
    /// </summary>
    bool game_over = true;
    /// <summary>
    /// Set by f_Finish once all four parts are collected. After that, reaching mv_gametime only
    /// stops the per-frame round calls and no longer starts f_End. f_Pause also keeps the round
    /// halted on resume unless the checkout is moving.
    /// </summary>
    public bool game_over_realy;
    /// <summary>
    /// Time.time when play began, moved later by each pause. Elapsed play time is Time.time minus
    /// this value.
    /// </summary>
    public float mv_start_game_time;
    //можно поставить разные условия при которых False
    bool isPaused = false;

    /// <summary>
    /// check_podskazka makes the half-time check in Update run once. _podskazka is set there when
    /// fewer than two parts are collected.
    /// </summary>
    public bool check_podskazka;
    public bool _podskazka;
    //секундомер
    float time = 0;

    /// <summary>
    /// Static, so the value survives scene loads. f_End sets it false and f_EndProperty sets it
    /// true.
    /// </summary>
    public static bool _win;

    /// <summary>
    /// Per-row index of the next pooled piece to recycle in f_ExchangeController.
    /// </summary>
    private int mv_num_floor_exchange = 0;
    private int mv_num_tule_exchange = 0;
    private int mv_num_bottom_exchange = 0;
    private int mv_num_top_exchange = 0;

    //временные хранелища верхней и нижней линии
    private GameObject gmo_bottom;
    /// <summary>
    /// Holds the most recently made top bar during f_Init.
    /// </summary>
    private GameObject gmo_top;
    private GameObject first_element;

    //доступ к обменам элементами
    private bool can_exchange_top = false;
    /// <summary>
    /// Per-row recycle flags. Each is set when its row's rightmost piece passes a mark, and cleared
    /// when a piece is placed.
    /// </summary>
    private bool can_exchange_bottom = false;
    private bool can_exchange_floor = false;
    private bool can_exchange_tule = false;

    //вспомогательные трансформы для отслеживания последних созданных элементов
    private Transform mv_last_transform_top;
    /// <summary>
    /// Rightmost placed piece per row. Its world x decides when the row re-arms, and for the top
    /// row its half-width also sets the spacing of the next bar.
    /// </summary>
    private Transform mv_last_transform_bottom;
    private Transform mv_last_transform_floor;
    private Transform mv_last_transform_tule;

    //закончить событие
    private bool stop_event;
    //пул
    public GameObject poolContainer;
    /// <summary>
    /// Found by name in f_Init. Weights return here when retired or tapped.
    /// </summary>
    GameObject poolGirya;

    //массив кол-ва позиций и velich для Пеппы
    public List<C_Properties> ml_OnPeppaPositionItem = new List<C_Properties>();

    /// <summary>
    /// Kept in a field so that a release, usually on a later frame, acts on the collider hit by the
    /// press.
    /// </summary>
    RaycastHit hit;

    /// <summary>
    /// Screen positions at press and release; their difference is the drag handed to f_DownItem.
    /// </summary>
    Vector3 mv_currentClickDown;
    Vector3 mv_currentClickUp;

    //номер нужного костюма
    public static int mv_need_suit;
    /// <summary>
    /// mv_Peppa's worn-piece renderers. f_DressPerson sets them and f_SendItem hides them.
    /// mv_body's parent renderer is shown only for suit 1.
    /// </summary>
    public GameObject mv_head;
    public GameObject mv_body;
    public GameObject mv_thing;
    /// <summary>
    /// Hidden in f_EndProperty.
    /// </summary>
    public GameObject mv_oblako;
    //ноги
    public List<GameObject> ml_leg = new List<GameObject>();

    /// <summary>
    /// Children 0, 1 and 2 of mv_MoveGmo, fetched in f_Play. f_MoveController needs them, and the
    /// game_over gate keeps it from running earlier. Thrown pieces are parented to the floor mover
    /// so they scroll with the floor.
    /// </summary>
    Transform floorMoove;
    Transform tuleMoove;
    Transform barsMoove;

    //счётчик заполненных баров
    int count_instance = 0;
    //начальные координаты элементов
    float mv_bottom_start_x = -10;
    /// <summary>
    /// Running local x where the next piece of each row goes. These values only grow, because
    /// recycled pieces always join at the right end.
    /// </summary>
    float mv_top_start_x = -10;
    float mv_floor_start_x = -13;
    float mv_tule_start_x = -10;

    /// <summary>
    /// Static level setting. On Easy, f_DressPerson ignores further pieces for a part that is
    /// already collected.
    /// </summary>
    public static C_Enums.Level level;

    /// <summary>
    /// Set in f_Init. f_DressPerson and f_ThrowDown read fields through it.
    /// </summary>
    public static C_Scene3Controll Instance = null;

    private void Start()
    {
        // Top shelves draw regular designs from these halves, and the bottom row draws suit
        // numbers up to ml_BottomHalf.Count. The halves must therefore be filled before f_Init
        // fills the first bars.
        f_GenerateLists(ml_Top1Items, ml_Top1Half);
        f_GenerateLists(ml_Top2Items, ml_Top2Half);
        f_GenerateLists(ml_Top3Items, ml_Top3Half);
        f_GenerateLists(ml_Top4Items, ml_Top4Half);
        f_GenerateLists(ml_Top5Items, ml_Top5Half);
        f_GenerateLists(ml_Top5Items, ml_Top5Half);
        f_GenerateLists(ml_BottomItems, ml_BottomHalf);
        // f_Init fills bottom bars at once and starts the top fill coroutines, both of which read
        // the half lists built above.
        f_Init();
        // Stores this scene's name in player preferences as the last scene.
        PlayerPrefs.SetString("LastScene", "Scene3");
        // Started by name. The intro voice lines play while the ShowItemsList coroutine started in
        // f_Init animates the shopping list.
        StartCoroutine("f_StartAnimation");
        // Refreshes a 320×50 banner ad in the bottom-right corner through the ad manager
        // singleton.
        ManagerGoogle.Instance.RefreshSmallBanner(AdsInterop.AdPosition.Bottom_Right, AdsInterop.AdSize.Standard_banner_320x50);
    }


    /// <summary>
    /// InvokeRepeating calls this every 30 s from f_Play until f_End or f_Finish cancels it. The
    /// value is not clamped: starting from 0.3 it reaches 1.0 after 14 calls (420 s), after which
    /// practically every roll in the fill routines forces the needed suit.
    /// </summary>
    void IncreasePercentItemRepeat()
    {
        mv_frequency_need_items += 0.05f;
    }

    void Update()
    {
        // Nothing in the round or in the hint check runs while game_over is set; only the
        // firstClick hand-off further down does.
        if (!game_over)
        {
            //если время игры не вышло, мы может управлять всей игрой
            if (Time.time - mv_start_game_time < mv_gametime)
            {
                // Input is handled before recycling and scrolling, so a tap raycasts against where
                // the shelves were drawn in the last frame.
                f_ButtonController();
                f_ExchangeController();
                // The throw-down test after this call fires on the first frame past each 2-second
                // mark. For example, with deltaTime 0.016 and 4.010 s elapsed, 4.010 % 2 = 0.010 <
                // 0.016. Pauses shift mv_start_game_time, so this schedule picks up where it
                // stopped.
                f_MoveController();
                // George knocks an item down every 2 s of play.
                if ((Time.time - mv_start_game_time) % 2f < Time.deltaTime) f_ThrowDown();
            }
            else if (!game_over_realy)
            {
                //прекращаем все анимации и делаем Пеппу
                speed = 3;
                // The timeout branch runs once, because f_End sets game_over before its first
                // yield. speed becomes 3, but f_MoveController is no longer called, so the rows
                // stand still.
                mv_Peppa.f_Animation(C_Enums.Action.Jump, false);
                mv_Peppa.f_Animation(C_Enums.Action.Idle, true);
                mv_Peppa.f_Animation(C_Enums.Action.Run, false);

                // mv_George gets the same three flags, so both characters stand idle while the
                // closing line plays.
                mv_George.f_Animation(C_Enums.Action.Jump, false);
                mv_George.f_Animation(C_Enums.Action.Idle, true);
                mv_George.f_Animation(C_Enums.Action.Run, false);

                //переходим на концовку с верхним кадром закрытия
                StartCoroutine("f_End");
            }
            // Example: with mv_gametime 120, after 60 s of unpaused play the collected flags are
            // counted once. If at most one of the four is set, _podskazka becomes true.
            if (!check_podskazka)
            {
                if (Time.time - mv_start_game_time > mv_gametime / 2)
                {
                    check_podskazka = true;
                    int count = 0;

                    for (int i = 0; i < ml_need_obj.Count; i++)
                    {
                        if (ml_need_obj[i])
                        {
                            count++;
                        }
                    }
                    print(count);

                    if (count < 2)
                    {
                        _podskazka = true;
                    }
                }
            }
        }

        // firstClick is set only at the end of f_StartAnimation and is cleared here, so f_Play
        // starts once, on the frame after the intro lines end.
        if (firstClick)
        {
            StartCoroutine("f_Play");
            firstClick = false;
        }
    }

    //заполняем список половинным списком уникальных элементов
    public void f_GenerateLists(List<Sprite> items, List<Sprite> half)
    {
        // Fills half with items.Count / 2 distinct sprites, using integer division: 7 items give 3,
        // 1 item gives 0. items must hold at least that many distinct sprites, or the inner retry
        // loop never ends. half is never cleared, so a second call with the same pair adds nothing
        // once it is full.
        while (half.Count < items.Count / 2)
        {
            int temp = Random.Range(0, items.Count);
            while (half.Contains(items[temp]))
            {
                temp = Random.Range(0, items.Count);
            }
            half.Add(items[temp]);
        }
    }

    //функция приостановки и возобновления игры
    public void f_Pause(bool active)
    {
        // Pausing leaves Time.timeScale alone. It pauses DOTween tweens, zeroes the scroll speed,
        // disables the listed Animators, stops two coroutines and lets game_over make Update skip
        // the round. WaitForSeconds in other coroutines keeps counting, which is why f_ShowTask
        // and f_GeorgeSwitchEvent poll isPaused.
        if (active)
        {
            // Records when the pause began, so that resume can add the paused span to
            // mv_start_game_time.
            time = Time.time;
            isPaused = true;
            DOTween.PauseAll();
            // Keeps the running speed so that resume can restore it.
            _curSpeed = speed;
            speed = 0;
            game_over = true;
            mv_Cassa.GetComponent<Animator>().enabled = false;
            mv_Peppa.GetComponent<Animator>().enabled = false;
            mv_Giraff.GetComponent<Animator>().enabled = false;
            mv_switcher.GetComponent<Animator>().enabled = false;
            // mv_George's Animator is on its first child, unlike the other characters.
            mv_George.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            mainCanvas.transform.GetChild(0).gameObject.SetActive(false);
            // StopCoroutine by name stops only coroutines that were started by name, which holds
            // for both of these. Stopping f_RandomEvent drops its pending wait, so resume begins a
            // fresh wait of 5 to 15 s.
            StopCoroutine("f_RandomEvent");
            StopCoroutine("f_Sound");
        }
        else
        {
            // Example: play started at 10 s and the pause ran from 40 s to 55 s. The start moves
            // to 25 s, so elapsed play time resumes at 30 s instead of jumping to 45 s.
            float t = Time.time - time;
            mv_start_game_time += t;

            isPaused = false;
            DOTween.PlayAll();

            //если Георгий пришел до Пеппы, выходим из метода
            if (!game_over_realy || mv_CheckOut._move)
            {
                // Random events, the canvas child, speed and game_over come back only for an
                // unfinished round or one whose checkout is moving. Otherwise the round stays
                // halted.
                StartCoroutine("f_RandomEvent");
                mainCanvas.transform.GetChild(0).gameObject.SetActive(true);
                speed = _curSpeed;
                game_over = false;
            }

            // Animators are re-enabled in every resume case, so props and characters animate even
            // when the round stays halted.
            mv_Cassa.GetComponent<Animator>().enabled = true;
            mv_Peppa.GetComponent<Animator>().enabled = true;
            mv_switcher.GetComponent<Animator>().enabled = true;
            mv_Giraff.GetComponent<Animator>().enabled = true;
            mv_George.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        }
    }

    //нажатия и перетаскивания по экрану
    void f_ButtonController()
    {
        // Frames without a press or release of the primary button do nothing here.
        if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0))
        {
            return;
        }

        // A press casts a ray up to 500 units from the main camera through the pointer.
        if (!game_over && Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 500f))
            {
                // Taps on objects are ignored during a jump. f_PeppaJump, f_PeppaJumpDown and
                // f_HippoGoDown clear jump_access.
                if (jump_access && hit.collider != null)
                {
                    // A tapped weight starts the jump with crouch and returns the weight to its
                    // pool at once.
                    if (hit.collider.tag == "girya")
                    {
                        StartCoroutine("f_PeppaJumpDown");
                        f_HippoGoDown(hit.collider.gameObject);
                    }
                    // A knocked-down piece is dragged: the press marks move and records the screen
                    // point. A piece still on the shelf makes mv_Peppa jump and puts the piece on
                    // 0.3 s later.
                    if (hit.collider.tag == "item")
                    {
                        C_StoreItem temp = hit.collider.gameObject.GetComponent<C_StoreItem>();
                        if (temp.down)
                        {
                            AudioController.PlaySound("Throw");
                            temp.move = true;
                            mv_currentClickDown = Input.mousePosition;
                        }
                        else
                        {
                            StartCoroutine(f_Dress(hit.collider.gameObject, 0.3f));
                        }
                    }
                }
            }
            else
            {
                // Tapping empty space makes mv_Peppa jump. f_PeppaJump calls f_Finish at its end,
                // so a plain jump also re-checks the collection.
                if (jump_access)
                {
                    StartCoroutine("f_PeppaJump");
                }
            }
        }

        // Physics.Raycast fills hit with a default value when it misses. After a missed press the
        // collider is null, so the release does nothing.
        if (Input.GetMouseButtonUp(0) && hit.collider != null)
        {
            if (hit.collider.tag == "item")
            {
                C_StoreItem temp = hit.collider.gameObject.GetComponent<C_StoreItem>();
                // Only a knocked-down piece pressed during this drag is flung. The drag is the
                // difference in screen pixels between release and press.
                if (temp.down && temp.move)
                {
                    temp.f_Move();
                    temp.move = false;
                    mv_currentClickUp = Input.mousePosition;
                    // The Vector3 argument becomes the Vector2 parameter, which drops z; z is zero
                    // for mouse positions.
                    StartCoroutine(f_DownItem(hit.collider.gameObject, mv_currentClickUp - mv_currentClickDown));
                }
            }
        }
    }

    /// <summary>
    /// Glides the piece by a shrinking share of the drag. Each step moves it delta/100 world units
    /// and then keeps 80% of delta, so the total approaches 5 × delta/100. The glide stops as soon
    /// as either component is 0.1 or less. Example: a drag of (200, 50) px stops after 28 steps,
    /// when y falls below 0.1, having moved about (10, 2.5) units. A drag with either component
    /// already at or below 0.1 does not move the piece.
    /// </summary>
    IEnumerator f_DownItem(GameObject item, Vector2 delta)
    {
        while (Mathf.Abs(delta.x) > 0.1f && Mathf.Abs(delta.y) > 0.1f)
        {
            item.transform.position += new Vector3(delta.x / 100, delta.y / 100, 0);
            delta -= delta * 0.2f;
            // A wait this short resumes on the next frame, so the glide takes one step per frame
            // and its speed follows the frame rate.
            yield return new WaitForSeconds(0.001f);
        }

    }

    //стартовая анимация
   IEnumerator f_StartAnimation()
    {
        while(SceneLoader.Instance.IsLoadingLevel())
        //если сцена не полностью загрузилась, подождать
        {
            yield return null;
        }
        yield return new WaitForSeconds(AudioController.PlaySound("dp - It's too late the shop will close soon"));
        mv_Peppa.f_Animation(C_Enums.Action.Talk, true);
        yield return new WaitForSeconds(AudioController.PlaySound("pp - I can manage for 5 minutes"));
        mv_Peppa.f_Animation(C_Enums.Action.Idle, true);
        mv_Peppa.f_Animation(C_Enums.Action.Talk, false);
        firstClick = true;
    }
    //элемент в пул
    List<GameObject> ml_PoolFloor = new List<GameObject>();
    /// <summary>
    /// Copies of the floor, tule and bars in creation order. f_ExchangeController takes entries
    /// from these lists to reuse pieces instead of making new ones.
    /// </summary>
    List<GameObject> ml_PoolTule = new List<GameObject>();
    List<GameObject> ml_PoolTopBar = new List<GameObject>();
    List<GameObject> ml_PoolBottomBar = new List<GameObject>();

    //прыжок Пеппы и одевание вещи
    IEnumerator f_Dress(GameObject gmo, float delayTime)
    {
        // The jump starts first and the piece is applied delayTime later, while the jump is still
        // under way. The wait is scaled time, so a pause does not hold it back.
        StartCoroutine("f_PeppaJump");
        yield return new WaitForSeconds(delayTime);
        f_DressPerson(gmo);
    }

    /// <summary>
    /// Starts the round: it shows the canvas, sets mv_Peppa running, caches the three movers,
    /// starts the clock and random events, schedules the frequency raises and stamps the start
    /// time. Clearing game_over lets Update drive input, recycling and scrolling from the next
    /// frame on, and mv_George starts running 0.05 s later.
    /// </summary>
    IEnumerator f_Play()
    {
        mainCanvas.SetActive(true);

        mv_Peppa.f_Animation(C_Enums.Action.Run, true);
        mv_Peppa.f_Animation(C_Enums.Action.Idle, false);

        game_over = false;
        // The child order of mv_MoveGmo is fixed: 0 floor, 1 tule, 2 bars.
        floorMoove = mv_MoveGmo.transform.GetChild(0).transform;
        tuleMoove = mv_MoveGmo.transform.GetChild(1).transform;
        barsMoove = mv_MoveGmo.transform.GetChild(2).transform;
        StartCoroutine(mv_Clock.f_Rotate());

        StartCoroutine("f_RandomEvent");

        // The first raise comes 30 s after this call. Invoke uses scaled time, so raises continue
        // during a pause.
        InvokeRepeating("IncreasePercentItemRepeat", 30f,30f);

        // Stamped after the setup above, so elapsed play time counts from here.
        mv_start_game_time = Time.time;
        mv_Clock._attention = false;
        //на всякий пожарный
        yield return new WaitForSeconds(0.05f);
        mv_George.f_Animation(C_Enums.Action.Run, true);
    }

    //показать список того, что требуется купить
    IEnumerator ShowItemsList()
    {
        // Each entry's first child is a sprite. Pieces whose textures are under 100 px on both
        // sides grow to 1.5×, and the others settle at 1×. Each tween takes 0.25 s and they run
        // one after another; four entries take 1 s, and then 3 s pass before the pieces move to
        // the panel.
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            if (mv_List.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite.texture.height < 100 &&
                mv_List.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite.texture.width < 100)
            {
                mv_List.transform.GetChild(i).GetChild(0).transform.DOScale(Vector3.one * 1.5f, 0.25f);
            }
            else
            {
                mv_List.transform.GetChild(i).GetChild(0).transform.DOScale(Vector3.one, 0.25f);
            }
            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(3f);
        SendItemOnPanel();
    }

    /// <summary>
    /// Moves a copy of each list piece into the matching mv_PanelItem slot and hides the original,
    /// which f_ShowTask shows again later. temp_sc scales the copy by slot index as 1, 1, 1.4 and
    /// 2, so mv_List may hold at most four entries and mv_PanelItem needs at least as many slots.
    /// </summary>
    void SendItemOnPanel()
    {
        Transform temp;
        float[] temp_sc = { 1f, 1f, 1.4f, 2f };
        float start_y = 0;
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            temp = Instantiate(mv_List.transform.GetChild(i).GetChild(0));
            mv_List.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            temp.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
            // A positive local y is kept as the copy's target height in its slot. Any other value
            // targets 0.
            if (temp.transform.localPosition.y > 0)
            {
                start_y = temp.transform.localPosition.y;
            }
            else
            {
                start_y = 0;
            }
            // Setting transform.parent keeps the world position, so the tween below slides the
            // copy from where the original sat into its slot.
            temp.transform.parent = mv_PanelItem.transform.GetChild(i).transform;
            temp.transform.DOLocalMove(new Vector3(0, start_y, temp.transform.localPosition.z), 0.3f);
            temp.localScale = new Vector3(temp_sc[i], temp_sc[i], temp_sc[i]);
        }
        // The list stays hidden for the rest of the round, until f_ShowTask shows it again.
        mv_List.SetActive(false);
    }

    IEnumerator f_End()
    {
        // Timeout ending. game_over is set before the first yield, so Update starts this only
        // once. After the closing line plays, _win is false, the frequency raises stop,
        // mv_frequency_need_items is set to 0.3 and the scene switches.
        game_over = true;
        yield return new WaitForSeconds(AudioController.PlaySound("dp - This shop is closing now"));
        _win = false;
        CancelInvoke("IncreasePercentItemRepeat");
        mv_frequency_need_items = 0.3f;
        SceneLoader.Instance.SwitchToScene(Scenes.ride_from_shop, SceneLoader.TransitionMethod.Default);
    }

    //проверяем, собраны ли все нужные вещи
    public void f_Finish()
    {
        // Called after each jump and each dressing. Only when all four ml_need_obj flags are set
        // does it end collection: events, sound and frequency raises stop, the checkout starts
        // moving and the clock stops. game_over_realy keeps later calls from repeating this.
        // Example: flags true, true, false, true count to 3, and nothing happens.
        if (!game_over_realy)
        {
            int count = 0;
            foreach (bool l in ml_need_obj)
            {
                if (l)
                {
                    count++;
                }
            }

            if (count == 4)
            {
                stop_event = true;
                StopCoroutine("f_RandomEvent");
                StopCoroutine("f_Sound");
                CancelInvoke("IncreasePercentItemRepeat");
                mv_CheckOut._move = true;

                game_over_realy = true;
                mv_Clock._stop = true;
            }
        }
    }

    //завершение уровня после сбора всех вещей
    public void f_EndProperty()
    {
        // Hides mv_oblako and puts both characters to idle. _win becomes true and the canvas is
        // hidden before the list is shown again.
        mv_oblako.SetActive(false);
        mv_Peppa.f_Animation(C_Enums.Action.Idle, true);
        mv_Peppa.f_Animation(C_Enums.Action.Joy, false);

        mv_George.f_Animation(C_Enums.Action.Idle, true);
        mv_George.f_Animation(C_Enums.Action.Joy, false);

        // StopAllCoroutines ends every coroutine on this component, including unfinished shelf
        // fills and the random events. It comes before f_ShowTask is started, so f_ShowTask
        // survives.
        StopAllCoroutines();

        mv_Dark.SetActive(false);
        game_over = true;
        _win = true;
        mainCanvas.SetActive(false);
        StartCoroutine("f_ShowTask");
    }

    IEnumerator f_ShowTask()
    {
        // Shows again the pieces that SendItemOnPanel hid and puts the list at local x -0.6. After
        // 0.5 s it fades in each entry's own renderer by 0.08 alpha per step. From alpha 0 an
        // entry needs 13 steps (13 × 0.08 = 1.04), about 13 frames, plus a 0.2 s gap, and the
        // entries fade one after another. Each step waits while isPaused holds, because these
        // waits keep running during a pause.
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            mv_List.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
        }
        mv_List.transform.localPosition = new Vector3(-0.6f, mv_List.transform.localPosition.y, mv_List.transform.localPosition.z);
        mv_List.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            while (mv_List.transform.GetChild(i).GetComponent<SpriteRenderer>().color.a < 1)
            {
                mv_List.transform.GetChild(i).GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.08f);
                while (isPaused)
                {
                    yield return new WaitForEndOfFrame();
                }
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.2f);
        }
        // f_SendItem starts only after every entry has faded in.
        f_SendItem();
    }

    //звуки кассы
    IEnumerator f_Sound()
    {
        // Four rounds of two clips one second apart, about 8 s in all. f_SendItem starts it, and
        // f_Pause and f_Finish stop it by name.
        for (int i = 0; i < 4; i++)
        {
            AudioController.PlaySound("CheckoutCasa");
            yield return new WaitForSeconds(1f);
            AudioController.PlaySound("CheckoutBeep");
            yield return new WaitForSeconds(1f);
        }
    }

    //отправляем в кассу выбранные Пеппой вещи
    void f_SendItem()
    {
        // Hides mv_Peppa's worn pieces and shows the body's parent renderer while the pieces
        // travel to the checkout.
        mv_head.GetComponent<SpriteRenderer>().enabled = false;
        mv_body.GetComponent<SpriteRenderer>().enabled = false;
        mv_body.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        mv_thing.GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < ml_leg.Count; i++)
        {
            ml_leg[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        // sum starts at 0 on the checkout text and grows as each piece lands.
        int sum = 0;
        mv_CheckOut.text.text = sum.ToString();
        // Puts the checkout text on the Default sorting layer at order 15.
        mv_CheckOut.text.gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Default";
        mv_CheckOut.text.gameObject.GetComponent<MeshRenderer>().sortingOrder = 15;

        // Flights are appended to one sequence, so they run one after another. Each piece's
        // follow-up tweens are separate from the sequence and overlap the next flight.
        var seq = DOTween.Sequence();

        int z = 0;
        //определяет задержку отправки элемента
        float Delay = 0;

        // The panel is hidden, and the list, its entries and their pieces all move to the UI
        // sorting layer before flying.
        mv_PanelItem.gameObject.SetActive(false);
        mv_List.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            mv_List.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingLayerName = "UI";
            for (int j = 0; j < mv_List.transform.GetChild(i).childCount; j++)
            {
                mv_List.transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().sortingLayerName = "UI";
            }
        }

        StartCoroutine("f_Sound");
        //переносим в очередь параболических перелетов спрайты

        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            // Each entry's first child moves under checkout child 1, which is where the first
            // flight happens.
            Transform item = mv_List.transform.GetChild(i).transform.GetChild(0);
            item.parent = mv_CheckOut.transform.GetChild(1);
            // The callbacks below run after the loop, when i has reached childCount, so they read
            // this copy.
            int next = i + 1;
            void f_Visible()
            {
                print(z);
                if (z == 3)
                {
                    mv_List.SetActive(false);
                }
            }

            // Pieces whose sprite center lies below -0.5 fly to y -0.319 and the others to -0.269.
            // Both branches count and price a piece the same way; only this branch then moves the
            // next entry's piece.
            if (item.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.center.y < -0.5f)
            {
                // z counts finished flights, so a flight that starts after three have finished
                // hides the list. With four entries that is the fourth flight.
                seq.Append(item.DOLocalMove(new Vector3(5.55f, -0.319f, 0), 0.7f).SetEase(Ease.OutCubic)
                .OnPlay(f_Visible)
                .OnComplete(() =>
                {
                    z++;
                    // Random.Range with int bounds excludes the top value, so each piece adds 3 to
                    // 7. Four pieces total between 12 and 28, for example 5 + 3 + 7 + 4 = 19.
                    sum += Random.Range(3, 8);
                    mv_CheckOut.text.text = sum.ToString();

                    // The first flight already ended at local x 5.55, so this target equals the
                    // current position. This tween only holds the piece for 1.7 s before the
                    // hand-off.
                    item.DOLocalMove(new Vector3(5.55f, item.localPosition.y, item.localPosition.z), 1.7f).SetEase(Ease.OutCubic)
                    .OnComplete(() =>
                    {
                        // Reparenting keeps the world position. The 1 s move to local zero then
                        // settles the piece at that child's origin.
                        item.parent = mv_CheckOut.transform.GetChild(0).GetChild(2);
                        item.DOLocalMove(Vector3.zero, 1f).OnComplete(() =>
                        {
                            // This loop has already moved each entry's piece to the belt, so only a
                            // next entry that still holds a child gives it.
                            if (next < mv_List.transform.childCount && mv_List.transform.GetChild(next).childCount > 0)
                            {
                                item = mv_List.transform.GetChild(next).transform.GetChild(0);
                                item.parent = mv_CheckOut.transform.GetChild(1);
                            }
                        });
                    });
                }));

                Delay = 1.5f;
            }
            else
            {
                // Same steps as the branch above, with the other target height and the list-hiding
                // check written inline.
                seq.Append(item.DOLocalMove(new Vector3(5.55f, -0.269f, 0), 0.7f).SetEase(Ease.OutCubic)
                .OnPlay(() =>
                {
                    if (z == 3)
                    {
                        mv_List.SetActive(false);
                    }
                })
                .OnComplete(() =>
                {
                    z++;
                    sum += Random.Range(3, 8);
                    mv_CheckOut.text.text = sum.ToString();

                    item.DOLocalMove(new Vector3(5.55f, item.localPosition.y, item.localPosition.z), 1.7f).SetEase(Ease.OutCubic)
                    .OnComplete(() =>
                    {
                        item.parent = mv_CheckOut.transform.GetChild(0).GetChild(2);
                        item.DOLocalMove(Vector3.zero, 1f);

                    });
                }));

                Delay = 1.5f;
            }
        }

        // Appended after all flights with a 3 s delay: checkout child 0's child 3 rises to local y
        // 2.3 in 0.5 s, then drops back to 1.67 at sorting order 8. With four flights the sequence
        // lasts 4 × 0.7 + 3 + 0.5 = 6.3 s. The last piece's own tweens end at 2.8 + 1.7 + 1 = 5.5
        // s, so every price is counted before the sequence completes.
        seq.Append(mv_CheckOut.transform.GetChild(0).GetChild(3).DOLocalMoveY(2.3f, 0.5f).SetDelay(3)
            .OnComplete(() => {
                mv_CheckOut.transform.GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 8;
                mv_CheckOut.transform.GetChild(0).GetChild(3).DOLocalMoveY(1.67f, 0.5f);
            }));
        seq.OnComplete(() =>
        {
            // The total goes into C_CashBoxControll._money, and f_NextLevel runs 1 s later.
            C_CashBoxControll._money = sum;

            Invoke("f_NextLevel", 1f);
        });
    }

    //Переход на другую сцену (касса)
    void f_NextLevel()
    {
        // Stops scrolling before the scene switch.
        speed = 0;
        SceneLoader.Instance.SwitchToScene(Scenes.cashbox, SceneLoader.TransitionMethod.Default);
    }

    //инициализация
    void f_Init()
    {
        // Instance is set before anything reads fields through the static reference.
        Instance = this;

        // The pools are found by object name. Find returns null when no such object exists, and
        // the pool loops below would then throw.
        poolContainer = GameObject.Find("PoolItems");
        poolGirya = GameObject.Find("PoolGirya");
        //заказ Пеппы
        if (mv_need_suit != 1)
        {
            // The body's parent renderer is shown only for suit 1, the same rule f_DressPerson
            // applies.
            mv_body.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        // ShowItemsList reads the list's entries, so f_DressPattern runs before it starts.
        mv_List.GetComponent<C_PatternClose>().f_DressPattern(mv_need_suit);

        StartCoroutine("ShowItemsList");

        //заполняем пул вещей
        for (int i = 0; i < mv_count_items; i++)
        {
            // Every fill routine loops until it finds a free pool piece. The pool must therefore
            // hold more pieces than the shelf cells in use at once, or a fill never finishes.
            GameObject tempObj = Instantiate(mv_TemplateObj);
            tempObj.transform.parent = poolContainer.transform;
        }

        for (int i = 0; i < mv_count_giryas; i++)
        {
            // Weight pool. The top fills retry until they find a free weight, so the same limit
            // applies here.
            GameObject tempObj = Instantiate(mv_Girya);
            tempObj.transform.parent = poolGirya.transform;
        }
        //заполняем пул полов
        for (int i = 0; i < mv_count_floor; i++)
        {
            // Floor copies are laid side by side with a 28% overlap, x advancing by 72% of the
            // rendered width. With width 4 each step is 2.88 from -13, so copies sit at -13,
            // -10.12, -7.24 and so on.
            GameObject tempObj = Instantiate(mv_Floor);
            tempObj.transform.parent = mv_Floor_Container.transform;
            tempObj.transform.localPosition = new Vector3(mv_floor_start_x, mv_Floor.transform.position.y, tempObj.transform.position.z);
            mv_floor_start_x += tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x - tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x * 0.28f;
            ml_PoolFloor.Add(tempObj);
            can_exchange_floor = false;
            mv_last_transform_floor = tempObj.transform;
        }
        // Set after the loop, so the first f_ExchangeController call already moves the first floor
        // copy to the end of the row.
        can_exchange_floor = true;

        //тули
        for (int i = 0; i < mv_count_tule; i++)
        {
            // Tule copies overlap by 7%. With width 3 each step is 2.79 from -10.
            GameObject tempObj = Instantiate(mv_Tule);
            tempObj.transform.parent = mv_Tule_Container.transform;
            tempObj.transform.localPosition = new Vector3(mv_tule_start_x, mv_Tule.transform.position.y, tempObj.transform.position.z);
            mv_tule_start_x += tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x - tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x * 0.07f;
            ml_PoolTule.Add(tempObj);
            can_exchange_tule = false;
            mv_last_transform_tule = tempObj.transform;
        }
        can_exchange_tule = true;

        //бары нижней линии
        for (int i = 0; i < mv_count_bottom; i++)
        {
            // Each round lays one copy of every bottom template in template order and fills it at
            // once. Spacing is 93% of the width of the copy's first child sprite. With three
            // templates and mv_count_bottom 4 the row holds 12 bars.
            for (int j = 0; j < ml_BottomBars.Count; j++)
            {
                gmo_bottom = Instantiate(ml_BottomBars[j]);
                gmo_bottom.transform.parent = mv_BottomBar.transform;
                gmo_bottom.transform.localPosition = new Vector3(mv_bottom_start_x, ml_BottomBars[j].transform.position.y, gmo_bottom.transform.position.z);
                mv_bottom_start_x += gmo_bottom.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x - gmo_bottom.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * 0.07f;
                ml_PoolBottomBar.Add(gmo_bottom);
                f_FillBottomItem(gmo_bottom);
                can_exchange_bottom = false;
                mv_last_transform_bottom = gmo_bottom.transform;
            }
        }
        can_exchange_bottom = true;

        //бары верхней линии
        int temp = Random.Range(0, ml_TopBars.Count);
        // The top row starts with one bar from a random template, centered at x -10. mv_count_top
        // rounds follow.
        gmo_top = Instantiate(ml_TopBars[temp]);
        gmo_top.transform.parent = mv_TopBar.transform;
        gmo_top.transform.localPosition = new Vector3(mv_top_start_x, ml_TopBars[temp].transform.position.y, gmo_top.transform.position.z);
        ml_PoolTopBar.Add(gmo_top);
        StartCoroutine(f_FillTopItem(gmo_top));
        mv_last_transform_top = gmo_top.transform;
        can_exchange_top = false;
        for (int i = 0; i < mv_count_top; i++)
        {
            for (int j = 0; j < ml_TopBars.Count; j++)
            {
                int count;
                // Copies per template in each round: 7 of the first, 14 of the second and 4 of
                // each other. With five templates one round is 7 + 14 + 4 + 4 + 4 = 33 bars.
                switch (j)
                {
                    case 0:
                        count = 7;
                        break;
                    case 1:
                        count = 14;
                        break;
                    default:
                        count = 4;
                        break;
                }
                for (int k = 0; k < count; k++)
                {
                    gmo_top = Instantiate(ml_TopBars[j]);
                    gmo_top.transform.parent = mv_TopBar.transform;
                    // Top bars touch without overlap: the center moves by the new bar's half-width
                    // plus the previous bar's. Example: half-widths 1.5 and 2 move the center 3.5
                    // units.
                    mv_top_start_x += gmo_top.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.extents.x + mv_last_transform_top.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.extents.x;
                    gmo_top.transform.localPosition = new Vector3(mv_top_start_x, ml_TopBars[j].transform.position.y, gmo_top.transform.position.z);
                    ml_PoolTopBar.Add(gmo_top);
                    // Top fills run as coroutines that spread their work over frames, so many bars
                    // are still filling after f_Init returns. Each call raises count_instance
                    // before its first yield.
                    StartCoroutine(f_FillTopItem(gmo_top));
                    mv_last_transform_top = gmo_top.transform;
                    can_exchange_top = false;
                }
            }
        }
        // Set here, so play begins by recycling the first top bar.
        can_exchange_top = true;
    }

    //функции движение

    public void f_MoveController()
    {
        // All three rows move left together by speed × deltaTime. At speed 3 and 60 fps that is
        // 0.05 units per frame.
        Vector3 tempVector = Vector3.left * speed * Time.deltaTime;
        floorMoove.Translate(tempVector);
        tuleMoove.Translate(tempVector);
        barsMoove.Translate(tempVector);

        // f_RandomEvent sets the switcher's _move flag.
        if (mv_switcher._move)
        {
            mv_switcher.f_Move();
        }
    }

    public void f_ExchangeController()
    {
        // Recycles at most one piece per row per frame. The block here moves the next pooled piece
        // to the row's running x and clears the flag, and the checks at the end set the flag
        // again. The flags start true after f_Init, so the first call already moves each row's
        // first piece to the end.
        if (can_exchange_bottom)
        {
            GameObject tempObj = ml_PoolBottomBar[mv_num_bottom_exchange];
            // The bar keeps its own height, that of the template it was made from.
            tempObj.transform.localPosition = new Vector3(mv_bottom_start_x, tempObj.transform.localPosition.y, tempObj.transform.position.z);
            float temp_x = tempObj.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
            mv_bottom_start_x += temp_x - temp_x * 0.07f;
            // The bar is appended again, so the list grows by one entry per recycle and the index
            // never wraps. The order still cycles: bars A, B, C give A, B, C, A, B, C, because
            // each appended entry repeats the one taken earlier.
            ml_PoolBottomBar.Add(tempObj);
            // Refilling swaps every cell's piece for a fresh one from the pool.
            f_FillBottomItem(tempObj);
            mv_num_bottom_exchange++;
            mv_last_transform_bottom = tempObj.transform;
            can_exchange_bottom = false;


            if (mv_num_bottom_exchange > ml_PoolBottomBar.Count - 1)
            {
                mv_num_bottom_exchange = 0;
            }
        }

        if (can_exchange_top)
        {
            // isEmptyBar draws one random design from this bar type's half list. If that design's
            // body part is already collected, the bar is skipped: the index advances, the flag
            // stays set and the next bar is tried on the following frame.
            GameObject tempObj = ml_PoolTopBar[mv_num_top_exchange];
            bool temp_isEmpty = false;
            switch (tempObj.GetComponent<C_TopBarItem>().bar)
            {
                case C_Enums.topItems.bar1:
                    temp_isEmpty = isEmptyBar(ml_Top1Half);
                    break;
                case C_Enums.topItems.bar2:
                    temp_isEmpty = isEmptyBar(ml_Top2Half);
                    break;
                case C_Enums.topItems.bar3:
                    temp_isEmpty = isEmptyBar(ml_Top3Half);
                    break;
                case C_Enums.topItems.bar4:
                    temp_isEmpty = isEmptyBar(ml_Top4Half);
                    break;
                case C_Enums.topItems.bar5:
                    temp_isEmpty = isEmptyBar(ml_Top5Half);
                    break;
            }
            if (temp_isEmpty)
            {
                mv_num_top_exchange++;
                if (mv_num_top_exchange > ml_PoolTopBar.Count - 1)
                {
                    mv_num_top_exchange = 0;
                }
            }
            else
            {
                tempObj.transform.parent = mv_TopBar.transform;
                // Places the bar so it touches the previous rightmost bar, using each sprite's own
                // half-width.
                mv_top_start_x += tempObj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.bounds.extents.x + mv_last_transform_top.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.bounds.extents.x;
                tempObj.transform.localPosition = new Vector3(mv_top_start_x, tempObj.transform.localPosition.y, tempObj.transform.position.z);
                // Only placed bars are appended to the list; skipped bars are not.
                ml_PoolTopBar.Add(tempObj);
                StartCoroutine(f_FillTopItem(tempObj));
                mv_num_top_exchange++;
                mv_last_transform_top = tempObj.transform;
                can_exchange_top = false;


                if (mv_num_top_exchange > ml_PoolTopBar.Count - 1)
                {
                    mv_num_top_exchange = 0;
                }
            }
        }

        if (can_exchange_floor)
        {
            GameObject tempObj = ml_PoolFloor[mv_num_floor_exchange];
            // Floor and tule pieces are not appended again, so their index wraps at the pool size:
            // five floor copies cycle 0, 1, 2, 3, 4, 0.
            tempObj.transform.localPosition = new Vector3(mv_floor_start_x, mv_Floor.transform.position.y, tempObj.transform.position.z);
            mv_floor_start_x += tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x - tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x * 0.28f;
            can_exchange_floor = false;
            mv_num_floor_exchange++;
            mv_last_transform_floor = tempObj.transform;


            if (mv_num_floor_exchange > ml_PoolFloor.Count - 1)
            {
                mv_num_floor_exchange = 0;
            }
        }

        if (can_exchange_tule)
        {
            GameObject tempObj = ml_PoolTule[mv_num_tule_exchange];
            tempObj.transform.localPosition = new Vector3(mv_tule_start_x, mv_Tule.transform.position.y, tempObj.transform.position.z);
            mv_tule_start_x += tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x - tempObj.transform.GetComponent<SpriteRenderer>().bounds.size.x * 0.07f;
            can_exchange_tule = false;
            mv_num_tule_exchange++;
            mv_last_transform_tule = tempObj.transform;


            if (mv_num_tule_exchange > ml_PoolTule.Count - 1)
            {
                mv_num_tule_exchange = 0;
            }
        }

        //обновление позиций

        if (mv_last_transform_top != null)
        {
            // A row re-arms when its rightmost piece's world x falls below a fixed mark. x − 14 <
            // 1 means x < 15 for the top row; the bottom, floor and tule marks are 16, 7 and 6.
            // Example: a floor piece at x 6.9 re-arms the floor, one at 7.0 does not.
            if (mv_last_transform_top.position.x - 14 < 1)
            {
                can_exchange_top = true;
            }
        }
        if (mv_last_transform_bottom != null)
        {
            if (mv_last_transform_bottom.position.x - 15 < 1)
            {
                can_exchange_bottom = true;
            }
        }
        if (mv_last_transform_floor != null)
        {
            if (mv_last_transform_floor.position.x - 6 < 1)
            {
                can_exchange_floor = true;
            }
        }

        if (mv_last_transform_tule != null)
        {
            if (mv_last_transform_tule.position.x - 5 < 1)
            {
                can_exchange_tule = true;
            }
        }
    }

    //проверка на наличие в баре нужных для цельной композиции вещей : пустой бар не должен заполняться
    //если бар не нужен Георгию
    //нужна ли бабочка или ободок в начале уровня
    bool isEmptyBar(List<Sprite> ml_Top)
    {
        // The half list must not be empty. The name's field 2 is a body-part code from 1 to 4,
        // matching ml_need_obj indices 0 to 3 (headdress, body, boots, hand). Returns true when
        // that part is already collected, and false for other codes. Example: a name with fields
        // 5, 1, 2 maps to body and returns true once ml_need_obj[1] is set. This draw is separate
        // from the design f_FillTopItem later places.
        int temp = Random.Range(0, ml_Top.Count);
        string name = ml_Top[temp].name;
        string[] res = f_Parse(name);
        //если плохая композиция, то пусть лучше будет пустой бар
        int body_part = int.Parse(res[2]);
        switch (body_part)
        {
            case 1:
                if (ml_need_obj[0])
                {
                    return true;
                }
                break;
            case 2:
                if (ml_need_obj[1])
                {
                    return true;
                }
                break;
            case 3:
                if (ml_need_obj[2])
                {
                    return true;
                }
                break;
            case 4:
                if (ml_need_obj[3])
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /*----------Заполняем пустые бары-------------*/
    //верхние вещи
    void f_FillItemTop(GameObject gmo, string str)
    {
        // Applies a parsed name to a pooled piece: position and part from field 2, suit from field
        // 0, and need when the suit is mv_need_suit. need is only set here; pieces get it cleared
        // when they leave a cell.
        string[] res = f_Parse(str);

        f_SetBodyPart(gmo, res[2]);

        //номер костюма
        gmo.GetComponent<C_StoreItem>().mv_number_suit = int.Parse(res[0]);

        //если вещь принадлежит нужному костюму
        if (int.Parse(res[0]) == mv_need_suit)
        {
            gmo.GetComponent<C_StoreItem>().need = true;
        }

        //определяет надобность в бабочке и ободке
        if (res[2] == "4")
        {
            // For hand pieces, each listed target suit also accepts pieces of one specific other
            // suit as needed. Other targets rely only on the equality check above.
            switch (mv_need_suit)
            {
                case 42:
                    if (int.Parse(res[0]) == 31)
                    {
                        gmo.GetComponent<C_StoreItem>().need = true;
                    }
                    break;
                case 43:
                    if (int.Parse(res[0]) == 27)
                    {
                        gmo.GetComponent<C_StoreItem>().need = true;
                    }
                    break;
                case 45:
                    if (int.Parse(res[0]) == 5)
                    {
                        gmo.GetComponent<C_StoreItem>().need = true;
                    }
                    break;
                case 46:
                    if (int.Parse(res[0]) == 6)
                    {
                        gmo.GetComponent<C_StoreItem>().need = true;
                    }
                    break;
            }
        }
    }

    void f_SetBodyPart(GameObject gmo, string num)
    {
        // Codes 1, 2 and 4 are top positions (headdress, body, hand) and 3 is bottom (boots). Any
        // other code leaves the piece's previous values, and a non-numeric string makes int.Parse
        // throw.
        int type = int.Parse(num);

        switch (type)
        {
            case 1:
                gmo.GetComponent<C_StoreItem>().typePos = C_Enums.typePos.top;
                gmo.GetComponent<C_StoreItem>().body_part = C_Enums.typeItems.headdress;
                break;
            case 2:
                gmo.GetComponent<C_StoreItem>().typePos = C_Enums.typePos.top;
                gmo.GetComponent<C_StoreItem>().body_part = C_Enums.typeItems.body;
                break;
            case 3:
                gmo.GetComponent<C_StoreItem>().typePos = C_Enums.typePos.bottom;
                gmo.GetComponent<C_StoreItem>().body_part = C_Enums.typeItems.boots;
                break;
            case 4:
                gmo.GetComponent<C_StoreItem>().typePos = C_Enums.typePos.top;
                gmo.GetComponent<C_StoreItem>().body_part = C_Enums.typeItems.hand;
                break;
        }
    }


    public string[] f_Parse(string name)
    {
        // Splits at every underscore. A name without underscores gives a one-element array, and
        // callers that read index 2 then throw.
        return name.Split('_');
    }

    //Заполнение нижней линии пустых баров (лавки)
    void f_FillBottomItem(GameObject gmo)
    {
        // If boots are already collected, every piece this bar gets is hidden and its collider
        // disabled. Visibility is decided once per fill, not when the flag later changes.
        bool temp_isAll = false;
        if (ml_need_obj[2])
        {
            temp_isAll = true;
        }

        // count_instance counts bar fills in both rows. From the sixteenth fill on, need-suit
        // pieces may be forced.
        count_instance++;

        int columns = gmo.transform.GetChild(0).transform.GetChild(0).childCount;

        int suit = Random.Range(1, 41);
        float roll = Random.Range(0f, 1f);

        // One suit for the whole bar. From the sixteenth fill, a roll below
        // mv_frequency_need_items forces mv_need_suit; otherwise the suit is a number from 1 to
        // ml_BottomHalf.Count. With 20 half entries that is 1 to 20, and the sprite looked up is
        // that number followed by "_2".
        if (count_instance > 15 && roll < mv_frequency_need_items)
        {
            suit = mv_need_suit;
        }
        else
        {
            suit = Random.Range(1, ml_BottomHalf.Count + 1);
        }

        //если ячейка занята, возвращаем прежнюю вещь в пул
        for (int j = 0; j < columns; j++)
        {
            // A cell that still holds a piece from the last pass returns it to the pool. Its flags
            // are cleared, its child animator is turned off and tinted dark, its collider is
            // destroyed, and it is drawn at order -15.
            if (gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.childCount > 0)
            {
                gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.GetComponent<C_StoreItem>().isBusy = false;
                gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.GetComponent<C_StoreItem>().need = false;
                gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = false;
                gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.5f);
                Destroy(gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.GetComponent<BoxCollider>());
                gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = -15;
                gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = -15;
                gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.GetChild(0).gameObject.transform.parent = poolContainer.transform;
            }
            // Retries random indices until it finds a free pool piece, so the loop ends only if
            // some pool child is not busy. The piece retired just above is already free and may be
            // picked again.
            int temp_index = Random.Range(0, poolContainer.transform.childCount);
            while (poolContainer.transform.GetChild(temp_index).GetComponent<C_StoreItem>().isBusy)
            {
                temp_index = Random.Range(0, poolContainer.transform.childCount);
            }
            GameObject gmo1 = poolContainer.transform.GetChild(temp_index).gameObject;
            poolContainer.transform.GetChild(temp_index).GetComponent<C_StoreItem>().isBusy = true;
            // Bottom pieces are full size, drawn at order 6, with the added collider enlarged 1.3
            // times in width and height and made 10 deep.
            gmo1.transform.localScale = Vector3.one;
            // f_FindSprite searches all six full lists, so this name may match in any of them. It
            // returns null when none matches.
            gmo1.GetComponent<SpriteRenderer>().sprite = f_FindSprite(suit + "_2");
            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = f_FindSprite(suit + "_2");
            gmo1.GetComponent<C_StoreItem>().typePos = C_Enums.typePos.bottom;
            gmo1.GetComponent<C_StoreItem>().body_part = C_Enums.typeItems.boots;
            gmo1.GetComponent<SpriteRenderer>().sortingOrder = 6;
            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 6;
            gmo1.AddComponent<BoxCollider>();
            gmo1.GetComponent<BoxCollider>().size = new Vector3(gmo1.GetComponent<BoxCollider>().size.x * 1.3f, gmo1.GetComponent<BoxCollider>().size.y * 1.3f, 10);

            gmo1.GetComponent<C_StoreItem>().mv_number_suit = suit;

            if (suit == mv_need_suit)
            {
                gmo1.GetComponent<C_StoreItem>().need = true;
            }
            // Every filled piece is appended to ml_InstanceObject, repeats included, and
            // f_ThrowDown scans this list.
            ml_InstanceObject.Add(gmo1);

            // Setting the world position before parenting puts the piece exactly at the cell.
            gmo1.transform.position = gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform.position;
            gmo1.transform.parent = gmo.transform.GetChild(0).transform.GetChild(0).transform.GetChild(j).transform;
            if (temp_isAll)
            {
                gmo1.GetComponent<SpriteRenderer>().enabled = false;
                gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                gmo1.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                gmo1.GetComponent<SpriteRenderer>().enabled = true;
                gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    IEnumerator f_FillTopItem(GameObject gmo)
    {
        // Refills one top bar over several frames, and the layout differs by bar type. isAll hides
        // every piece and disables its collider once a drawn design's part is already collected;
        // once set it stays set for the rest of this bar. The need-suit override and the
        // busy-retry pool pick work as in f_FillBottomItem.
        bool isAll = false;
        count_instance++;

        switch (gmo.GetComponent<C_TopBarItem>().bar)
        {
            case C_Enums.topItems.bar1:

                // bar1 has its rows under its first child and reads the column count from the
                // first row, so every row needs at least that many cells. Each row gets its own
                // design.
                int rows = gmo.transform.GetChild(0).childCount;
                int columns = gmo.transform.GetChild(0).transform.GetChild(0).childCount;

                for (int i = 0; i < rows; i++)
                {
                    string nameOfSprite = ml_Top1Half[Random.Range(0, ml_Top1Half.Count)].name;
                    string[] res = f_Parse(nameOfSprite);

                    int body_part = int.Parse(res[2]);
                    switch (body_part)
                    {
                        case 1:
                            if (ml_need_obj[0])
                            {
                                isAll = true;
                            }
                            break;
                        case 2:
                            if (ml_need_obj[1])
                            {
                                isAll = true;
                            }
                            break;
                        case 3:
                            if (ml_need_obj[2])
                            {
                                isAll = true;
                            }
                            break;
                        case 4:
                            if (ml_need_obj[3])
                            {
                                isAll = true;
                            }
                            break;
                    }

                    float roll = Random.Range(0f, 1f);
                    // The override keeps the last full-list sprite whose suit equals mv_need_suit.
                    // If no sprite matches, the first pick stays.
                    if (count_instance > 15 && roll < mv_frequency_need_items)
                    {
                        for (int l = 0; l < ml_Top1Items.Count; l++)
                        {
                            if (int.Parse(f_Parse(ml_Top1Items[l].name)[0]) == mv_need_suit)
                            {
                                nameOfSprite = ml_Top1Items[l].name;
                            }
                        }
                    }
                    else
                    {
                        nameOfSprite = ml_Top1Half[Random.Range(0, ml_Top1Half.Count)].name;
                    }

                    for (int j = 0; j < columns; j++)
                    {
                        // Yielding per cell spreads the fill over frames while the bar scrolls.
                        yield return null;
                        Transform temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j);
                        //если ячейка занята
                        if (temp.childCount > 0)
                        {
                            //берём вещь из ячейки
                            temp = temp.GetChild(0);
                            //если это гиря
                            if (temp.tag.Equals("girya"))
                            {
                                // Weights go back to their own pool; they carry C_Girya instead of
                                // C_StoreItem.
                                temp.GetComponent<C_Girya>().isBusy = false;
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.parent = poolGirya.transform;
                            }
                            //иначе если это вещь
                            else
                            {
                                C_StoreItem tempItem = temp.GetComponent<C_StoreItem>();
                                tempItem.isBusy = false;
                                tempItem.need = false;
                                temp.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                                temp.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.5f);
                                Destroy(temp.GetComponent<BoxCollider>());
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.parent = poolContainer.transform;
                            }
                        }
                        // Random.Range(0, 50) gives 0 to 49, so a cell gets a weight instead of a
                        // piece 1 time in 50. Only bar1 and bar2 place weights.
                        int chance = Random.Range(0, 50);
                        if (chance == 33)
                        {
                            // The weight pool must hold a free weight, or this retry loop does not
                            // end.
                            int index = Random.Range(0, poolGirya.transform.childCount);
                            while (poolGirya.transform.GetChild(index).GetComponent<C_Girya>().isBusy)
                            {
                                index = Random.Range(0, poolGirya.transform.childCount);
                            }
                            GameObject gmo1 = poolGirya.transform.GetChild(index).gameObject;
                            poolGirya.transform.GetChild(index).GetComponent<C_Girya>().isBusy = true;

                            temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j);

                            gmo1.transform.position = temp.position;
                            gmo1.transform.parent = temp;
                        }
                        else
                        {
                            int index = Random.Range(0, poolContainer.transform.childCount);
                            while (poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy)
                            {
                                index = Random.Range(0, poolContainer.transform.childCount);
                            }
                            GameObject gmo1 = poolContainer.transform.GetChild(index).gameObject;
                            poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy = true;



                            gmo1.GetComponent<SpriteRenderer>().sprite = f_FindSprite(nameOfSprite);
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = f_FindSprite(nameOfSprite);
                            BoxCollider gmo1BoxCollider = gmo1.AddComponent<BoxCollider>();
                            // The collider keeps its fitted width and height and is made 10 deep.
                            gmo1BoxCollider.size = new Vector3(gmo1BoxCollider.size.x, gmo1BoxCollider.size.y, 10);
                            f_FillItemTop(gmo1, nameOfSprite);
                            // bar1 pieces are drawn at half scale.
                            gmo1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                            // The piece is already marked busy before this frame passes, so
                            // another fill running in the meantime cannot take it.
                            yield return null;


                            ml_InstanceObject.Add(gmo1);

                            temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j);

                            gmo1.transform.position = temp.position;
                            gmo1.transform.parent = temp;
                            if (isAll)
                            {
                                gmo1.GetComponent<SpriteRenderer>().enabled = false;
                                gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                gmo1.GetComponent<BoxCollider>().enabled = false;
                            }
                            else
                            {
                                gmo1.GetComponent<SpriteRenderer>().enabled = true;
                                gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                    }
                }
                break;

            case C_Enums.topItems.bar2:
                int rows2 = gmo.transform.GetChild(0).childCount;
                int columns2 = gmo.transform.GetChild(0).transform.GetChild(0).childCount;
                // bar2 uses one design for the whole bar, drawn before its rows.
                string nameOfSprite2 = ml_Top2Half[Random.Range(0, ml_Top2Half.Count)].name;
                string[] res2 = f_Parse(nameOfSprite2);
                int body_part2 = int.Parse(res2[2]);
                switch (body_part2)
                {
                    case 1:
                        if (ml_need_obj[0])
                        {
                            isAll = true;
                        }
                        break;
                    case 2:
                        if (ml_need_obj[1])
                        {
                            isAll = true;
                        }
                        break;
                    case 3:
                        if (ml_need_obj[2])
                        {
                            isAll = true;
                        }
                        break;
                    case 4:
                        if (ml_need_obj[3])
                        {
                            isAll = true;
                        }
                        break;
                }
                yield return null;

                float roll2 = Random.Range(0f, 1f);

                if (count_instance > 15 && roll2 < mv_frequency_need_items)
                {
                    for (int l = 0; l < ml_Top2Items.Count; l++)
                    {
                        if (int.Parse(f_Parse(ml_Top2Items[l].name)[0]) == mv_need_suit)
                        {
                            nameOfSprite2 = ml_Top2Items[l].name;
                        }
                    }
                }
                else
                {
                    nameOfSprite2 = ml_Top2Half[Random.Range(0, ml_Top2Half.Count)].name;
                }

                for (int i = 0; i < rows2; i++)
                {
                    yield return null;
                    for (int j = 0; j < columns2; j++)
                    {
                        Transform temp = gmo.transform.GetChild(0).transform.GetChild(i).transform.GetChild(j);
                        //если ячейка занята
                        if (temp.childCount > 0)
                        {
                            //берём вещь из ячейки
                            temp = temp.GetChild(0);
                            //если это гиря
                            if (temp.tag.Equals("girya"))
                            {

                                temp.GetComponent<C_Girya>().isBusy = false;
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.parent = poolGirya.transform;

                            }
                            //иначе если это вещь
                            else
                            {
                                C_StoreItem tempItem = temp.GetComponent<C_StoreItem>();
                                tempItem.isBusy = false;
                                tempItem.need = false;
                                temp.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                                SpriteRenderer tempChildSprite = temp.transform.GetChild(0).GetComponent<SpriteRenderer>();
                                tempChildSprite.color = new Vector4(0, 0, 0, 0.5f);
                                Destroy(temp.GetComponent<BoxCollider>());
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                tempChildSprite.sortingOrder = -15;
                                temp.transform.parent = poolContainer.transform;
                            }
                        }
                        int chance = Random.Range(0, 50);
                        if (chance == 33)
                        {
                            int index = Random.Range(0, poolGirya.transform.childCount);
                            while (poolGirya.transform.GetChild(index).GetComponent<C_Girya>().isBusy)
                            {
                                index = Random.Range(0, poolGirya.transform.childCount);
                            }
                            var gmo1 = poolGirya.transform.GetChild(index).gameObject;
                            poolGirya.transform.GetChild(index).GetComponent<C_Girya>().isBusy = true;

                            temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j);

                            gmo1.transform.position = temp.position;
                            gmo1.transform.parent = temp;
                        }
                        else
                        {
                            int index = Random.Range(0, poolContainer.transform.childCount);
                            while (poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy)
                            {
                                index = Random.Range(0, poolContainer.transform.childCount);
                            }
                            var gmo1 = poolContainer.transform.GetChild(index).gameObject;
                            poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy = true;
                            f_FillItemTop(gmo1, nameOfSprite2);
                            var gmo1SpriteRenderer = gmo1.GetComponent<SpriteRenderer>();
                            gmo1SpriteRenderer.sprite = f_FindSprite(nameOfSprite2);
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = f_FindSprite(nameOfSprite2);
                            // Small textures, under 100 px on both sides, stay at scale 1, and
                            // larger ones shrink to 0.7. Example: 80 × 90 gives 1 and 120 × 80
                            // gives 0.7. The collider here is a fixed 1 × 1 × 10 box.
                            if (gmo1SpriteRenderer.sprite.texture.height < 100 && gmo1SpriteRenderer.sprite.texture.width < 100)
                            {
                                gmo1.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                            else
                            {
                                gmo1.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                            }
                            gmo1.AddComponent<BoxCollider>();
                            gmo1.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 10);

                            ml_InstanceObject.Add(gmo1);


                            temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j);

                            gmo1.transform.position = temp.position;
                            gmo1.transform.parent = temp;
                            if (isAll)
                            {
                                gmo1.GetComponent<SpriteRenderer>().enabled = false;
                                gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                gmo1.GetComponent<BoxCollider>().enabled = false;
                            }
                            else
                            {
                                gmo1.GetComponent<SpriteRenderer>().enabled = true;
                                gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                    }
                }
                break;

            case C_Enums.topItems.bar3:

                // bar3's grid sits one level deeper, under child 0 of child 0.
                int rows3 = gmo.transform.GetChild(0).GetChild(0).childCount;
                int columns3 = gmo.transform.GetChild(0).GetChild(0).GetChild(0).childCount;

                Transform temp3 = gmo.transform.GetChild(0).GetChild(0);

                // Sorting order rises by one per cell across the whole bar, starting at -15. Two
                // rows of three cells get -15 to -10, so later cells draw over earlier ones.
                int layer3 = -15;
                string nameOfSprite3 = ml_Top3Half[Random.Range(0, ml_Top3Half.Count)].name;
                string[] res3 = f_Parse(nameOfSprite3);
                int body_part3 = int.Parse(res3[2]);
                switch (body_part3)
                {
                    case 1:
                        if (ml_need_obj[0])
                        {
                            isAll = true;
                        }
                        break;
                    case 2:
                        if (ml_need_obj[1])
                        {
                            isAll = true;
                        }
                        break;
                    case 3:
                        if (ml_need_obj[2])
                        {
                            isAll = true;
                        }
                        break;
                    case 4:
                        if (ml_need_obj[3])
                        {
                            isAll = true;
                        }
                        break;
                }
                yield return null;
                float roll3 = Random.Range(0f, 1f);

                if (count_instance > 15 && roll3 < mv_frequency_need_items)
                {
                    for (int l = 0; l < ml_Top3Items.Count; l++)
                    {
                        if (int.Parse(f_Parse(ml_Top3Items[l].name)[0]) == mv_need_suit)
                        {
                            nameOfSprite3 = ml_Top3Items[l].name;
                        }
                    }
                }
                else
                {
                    nameOfSprite3 = ml_Top3Half[Random.Range(0, ml_Top3Half.Count)].name;
                }

                for (int i = 0; i < rows3; i++)
                {
                    yield return null;
                    for (int j = 0; j < columns3; j++)
                    {
                        int chance = Random.Range(0, 50);

                        temp3 = gmo.transform.GetChild(0).GetChild(0).transform.GetChild(i).transform.GetChild(j);

                        //если ячейка занята
                        if (temp3.childCount > 0)
                        {
                            //берём вещь из ячейки
                            temp3 = temp3.GetChild(0);
                            //если это гиря
                            if (temp3.tag.Equals("girya"))
                            {

                                temp3.GetComponent<C_Girya>().isBusy = false;
                                temp3.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp3.transform.parent = poolGirya.transform;
                            }
                            //иначе если это вещь
                            else
                            {
                                C_StoreItem tempItem = temp3.GetComponent<C_StoreItem>();
                                tempItem.isBusy = false;
                                tempItem.need = false;
                                temp3.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                                SpriteRenderer tempChildSprite = temp3.transform.GetChild(0).GetComponent<SpriteRenderer>();
                                tempChildSprite.color = new Vector4(0, 0, 0, 0.5f);
                                Destroy(temp3.GetComponent<BoxCollider>());
                                temp3.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                tempChildSprite.sortingOrder = -15;
                                temp3.transform.parent = poolContainer.transform;
                            }
                        }

                        int index = Random.Range(0, poolContainer.transform.childCount);
                        while (poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy)
                        {
                            index = Random.Range(0, poolContainer.transform.childCount);
                        }
                        var gmo1 = poolContainer.transform.GetChild(index).gameObject;
                        poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy = true;
                        f_FillItemTop(gmo1, nameOfSprite3);
                        gmo1.transform.localScale = Vector3.one;
                        var gmo1SpriteRenderer = gmo1.GetComponent<SpriteRenderer>();
                        gmo1SpriteRenderer.sprite = f_FindSprite(nameOfSprite3);
                        gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = f_FindSprite(nameOfSprite3);
                        var gmo1BoxCollider = gmo1.AddComponent<BoxCollider>();
                        gmo1BoxCollider.size = new Vector3(gmo1BoxCollider.size.x, gmo1BoxCollider.size.y, 10);

                        gmo1SpriteRenderer.sortingOrder = layer3;

                        ml_InstanceObject.Add(gmo1);

                        temp3 = gmo.transform.GetChild(0).GetChild(0).transform.GetChild(i).transform.GetChild(j);

                        gmo1.transform.position = temp3.position;
                        gmo1.transform.parent = temp3;
                        if (isAll)
                        {
                            gmo1SpriteRenderer.enabled = false;
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                            gmo1BoxCollider.enabled = false;
                        }
                        else
                        {
                            gmo1SpriteRenderer.enabled = true;
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        layer3++;
                    }
                }
                break;

            case C_Enums.topItems.bar4:
                // bar4's cells are the first child of each column object, and its rows are filled
                // from last to first.
                var shelf4 = gmo.transform.GetChild(0);
                int rows4 = shelf4.childCount;
                int columns4 = shelf4.GetChild(0).childCount;

                for (int i = rows4 - 1; i > -1; i--)
                {
                    // Sorting order restarts at -13 for each row and falls by one per cell. Three
                    // cells get -13, -14 and -15, so earlier cells draw over later ones.
                    int layer = -13;
                    string nameOfSprite = ml_Top4Half[Random.Range(0, ml_Top4Half.Count)].name;
                    string[] res = f_Parse(nameOfSprite);

                    int body_part = int.Parse(res[2]);

                    switch (body_part)
                    {
                        case 1:
                            if (ml_need_obj[0])
                            {
                                isAll = true;
                            }
                            break;
                        case 2:
                            if (ml_need_obj[1])
                            {
                                isAll = true;
                            }
                            break;
                        case 3:
                            if (ml_need_obj[2])
                            {
                                isAll = true;
                            }
                            break;
                        case 4:
                            if (ml_need_obj[3])
                            {
                                isAll = true;
                            }
                            break;
                    }
                    yield return null;
                    float roll = Random.Range(0f, 1f);
                    if (count_instance > 15 && roll < mv_frequency_need_items)
                    {
                        for (int l = 0; l < ml_Top4Items.Count; l++)
                        {
                            if (int.Parse(f_Parse(ml_Top4Items[l].name)[0]) == mv_need_suit)
                            {
                                nameOfSprite = ml_Top4Items[l].name;
                            }
                        }
                    }
                    else
                    {
                        nameOfSprite = ml_Top4Half[Random.Range(0, ml_Top4Half.Count)].name;
                    }

                    for (int j = 0; j < columns4; j++)
                    {
                        yield return null;
                        Transform temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j).transform.GetChild(0);
                        //если ячейка занята
                        if (temp.childCount > 0)
                        {
                            //берём вещь из ячейки
                            temp = temp.GetChild(0);
                            //если это гиря
                            if (temp.tag.Equals("girya"))
                            {

                                temp.GetComponent<C_Girya>().isBusy = false;
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.parent = poolGirya.transform;
                            }
                            //иначе если это вещь
                            else
                            {
                                var tempItem = temp.GetComponent<C_StoreItem>();
                                tempItem.isBusy = false;
                                tempItem.need = false;
                                temp.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                                temp.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.5f);
                                Destroy(temp.GetComponent<BoxCollider>());
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.parent = poolContainer.transform;
                            }
                        }

                        int index = Random.Range(0, poolContainer.transform.childCount);
                        while (poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy)
                        {
                            index = Random.Range(0, poolContainer.transform.childCount);
                        }
                        var gmo1 = poolContainer.transform.GetChild(index).gameObject;
                        poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy = true;
                        f_FillItemTop(gmo1, nameOfSprite);
                        gmo1.transform.localScale = Vector3.one;
                        var gmo1SpriteRenderer = gmo1.GetComponent<SpriteRenderer>();
                        gmo1SpriteRenderer.sprite = f_FindSprite(nameOfSprite);
                        gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = f_FindSprite(nameOfSprite);

                        gmo1SpriteRenderer.sortingOrder = layer;
                        var gmo1BoxCollider = gmo1.AddComponent<BoxCollider>();
                        gmo1BoxCollider.size = new Vector3(gmo1BoxCollider.size.x, gmo1BoxCollider.size.y, 10);

                        ml_InstanceObject.Add(gmo1);

                        temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j).transform.GetChild(0);

                        gmo1.transform.position = temp.position;
                        gmo1.transform.parent = temp;
                        if (isAll)
                        {
                            gmo1SpriteRenderer.enabled = false;
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                            gmo1BoxCollider.enabled = false;
                        }
                        else
                        {
                            gmo1SpriteRenderer.enabled = true;
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        layer--;
                    }
                }
                break;

            case C_Enums.topItems.bar5:
                // bar5 fills its rows from first to last, with the order restarting at -15 per row
                // and rising by one per cell.
                var shelf5 = gmo.transform.GetChild(0);
                int rows5 = shelf5.childCount;
                int columns5 = shelf5.GetChild(0).childCount;

                for (int i = 0; i < rows5; i++)
                {
                    int layer = -15;
                    string nameOfSprite = ml_Top5Half[Random.Range(0, ml_Top5Half.Count)].name;
                    yield return null;
                    string[] res = f_Parse(nameOfSprite);
                    int body_part = int.Parse(res[2]);

                    switch (body_part)
                    {
                        case 1:
                            if (ml_need_obj[0])
                            {
                                isAll = true;
                            }
                            break;
                        case 2:
                            if (ml_need_obj[1])
                            {
                                isAll = true;
                            }
                            break;
                        case 3:
                            if (ml_need_obj[2])
                            {
                                isAll = true;
                            }
                            break;
                        case 4:
                            if (ml_need_obj[3])
                            {
                                isAll = true;
                            }
                            break;
                    }
                    float roll = Random.Range(0f, 1f);
                    if (count_instance > 15 && roll < mv_frequency_need_items)
                    {
                        for (int l = 0; l < ml_Top5Items.Count; l++)
                        {
                            if (int.Parse(f_Parse(ml_Top5Items[l].name)[0]) == mv_need_suit)
                            {
                                nameOfSprite = ml_Top5Items[l].name;
                            }
                        }
                    }
                    else
                    {
                        nameOfSprite = ml_Top5Half[Random.Range(0, ml_Top5Half.Count)].name;
                    }

                    for (int j = 0; j < columns5; j++)
                    {
                        yield return null;
                        Transform temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j);
                        //если ячейка занята
                        if (temp.childCount > 0)
                        {
                            //берём вещь из ячейки
                            temp = temp.GetChild(0);
                            //если это гиря
                            if (temp.tag.Equals("girya"))
                            {

                                temp.GetComponent<C_Girya>().isBusy = false;
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.parent = poolGirya.transform;
                            }
                            //иначе если это вещь
                            else
                            {
                                var tempItem = temp.GetComponent<C_StoreItem>();
                                tempItem.isBusy = false;
                                tempItem.need = false;
                                temp.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                                temp.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.5f);
                                Destroy(temp.GetComponent<BoxCollider>());
                                temp.GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -15;
                                temp.transform.parent = poolContainer.transform;
                            }
                        }

                        int index = Random.Range(0, poolContainer.transform.childCount);
                        while (poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy)
                        {
                            index = Random.Range(0, poolContainer.transform.childCount);
                        }
                        var gmo1 = poolContainer.transform.GetChild(index).gameObject;
                        poolContainer.transform.GetChild(index).GetComponent<C_StoreItem>().isBusy = true;
                        f_FillItemTop(gmo1, nameOfSprite);
                        gmo1.transform.localScale = Vector3.one;
                        var gmo1SpriteRenderer = gmo1.GetComponent<SpriteRenderer>();
                        gmo1SpriteRenderer.sprite = f_FindSprite(nameOfSprite);
                        gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = f_FindSprite(nameOfSprite);
                        gmo1SpriteRenderer.sortingOrder = layer;
                        var gmo1BoxCollider = gmo1.AddComponent<BoxCollider>();
                        gmo1BoxCollider.size = new Vector3(gmo1BoxCollider.size.x, gmo1BoxCollider.size.y, 10);

                        ml_InstanceObject.Add(gmo1);

                        temp = gmo.transform.GetChild(0).GetChild(i).transform.GetChild(j);

                        gmo1.transform.position = temp.position;
                        gmo1.transform.parent = temp;
                        if (isAll)
                        {
                            gmo1SpriteRenderer.enabled = false;
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                            gmo1BoxCollider.enabled = false;
                        }
                        else
                        {
                            gmo1SpriteRenderer.enabled = true;
                            gmo1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        }
                        layer += 1;
                    }
                }
                break;
        }
    }

    Sprite f_FindSprite(string name)
    {
        // Searches by exact name through the six full lists in a fixed order and returns the first
        // match, or null when no list holds the name. A name present in two lists resolves to the
        // earlier list.
        for (int i = 0; i < ml_Top1Items.Count; i++)
        {
            if (ml_Top1Items[i].name.Equals(name))
            {
                return ml_Top1Items[i];
            }
        }
        for (int i = 0; i < ml_Top2Items.Count; i++)
        {
            if (ml_Top2Items[i].name.Equals(name))
            {
                return ml_Top2Items[i];
            }
        }
        for (int i = 0; i < ml_Top3Items.Count; i++)
        {
            if (ml_Top3Items[i].name.Equals(name))
            {
                return ml_Top3Items[i];
            }
        }
        for (int i = 0; i < ml_Top4Items.Count; i++)
        {
            if (ml_Top4Items[i].name.Equals(name))
            {
                return ml_Top4Items[i];
            }
        }
        for (int i = 0; i < ml_Top5Items.Count; i++)
        {
            if (ml_Top5Items[i].name.Equals(name))
            {
                return ml_Top5Items[i];
            }
        }
        for (int i = 0; i < ml_BottomItems.Count; i++)
        {
            if (ml_BottomItems[i].name.Equals(name))
            {
                return ml_BottomItems[i];
            }
        }
        return null;
    }

    IEnumerator f_PeppaJump()
    {
        // Locks taps on objects for the 0.6 s jump, then checks the collection. A jump that ends
        // after the last dressing therefore sees all four flags.
        jump_access = false;
        mv_Peppa.f_Animation(C_Enums.Action.Jump, true);
        yield return new WaitForSeconds(0.6f);
        mv_Peppa.f_Animation(C_Enums.Action.Jump, false);
        jump_access = true;
        f_Finish();
    }

    IEnumerator f_GeorgeJump()
    {
        // Plays mv_George's jump for 0.6 s, without any input lock.
        mv_George.f_Animation(C_Enums.Action.Jump, true);
        yield return new WaitForSeconds(0.6f);
        mv_George.f_Animation(C_Enums.Action.Jump, false);
    }

    IEnumerator f_PeppaJumpDown()
    {
        // A jump with a crouch: Down turns on after 0.5 s and everything resets 0.9 s later, so
        // taps stay locked for 1.4 s. Unlike f_PeppaJump, it does not call f_Finish.
        jump_access = false;
        mv_Peppa.f_Animation(C_Enums.Action.Jump, true);
        mv_Peppa.f_Animation(C_Enums.Action.Run, false);
        mv_Peppa.f_Animation(C_Enums.Action.Down, false);
        yield return new WaitForSeconds(0.5f);
        mv_Peppa.f_Animation(C_Enums.Action.Down, true);
        yield return new WaitForSeconds(0.9f);
        mv_Peppa.f_Animation(C_Enums.Action.Jump, false);
        mv_Peppa.f_Animation(C_Enums.Action.Down, false);
        mv_Peppa.f_Animation(C_Enums.Action.Run, true);
        jump_access = true;
    }

    void f_ActiveSoundGood()
    {
        // Random.Range(0, 2) gives 0 or 1, so each of the two praise lines plays half the time.
        int temp = Random.Range(0, 2);
        switch (temp)
        {
            case 0:
                AudioController.PlaySound("pp - Excellent");
                break;
            case 1:
                AudioController.PlaySound("dp - Well done");
                break;
        }
    }
    //происходит окончание демонстрации вещи и удаления ее из бара
    void f_DressPerson(GameObject item)
    {
        // Puts the piece on mv_Peppa by body part and then returns it to the pool. Each part
        // copies the sprite and takes its position, scale and, for hands, rotation from
        // ml_OnPeppaPositionItem at index suit − 1. Suits therefore start at 1, and the list needs
        // an entry for the highest suit. A needed piece sets its flag, plays praise and pulses its
        // panel slot. Any other piece clears that flag, so outside Easy a wrong piece undoes a
        // collected one.
        switch (item.GetComponent<C_StoreItem>().body_part)
        {
            case C_Enums.typeItems.headdress:
                // On the Easy level a piece already collected locks its slot, and later items of that
                // kind are ignored.
                if (level == C_Enums.Level.Easy)
                    if (Instance.ml_need_obj[0] == true)
                        return;

                // An early return on Easy skips the pool return at the end, so the tapped piece
                // stays on its shelf.
                mv_head.GetComponent<SpriteRenderer>().sprite = item.GetComponent<SpriteRenderer>().sprite;
                mv_head.transform.localPosition = Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_head;
                mv_head.transform.localScale = Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].ms_head;
                if (item.GetComponent<C_StoreItem>().need)
                {
                    f_ActiveSoundGood();
                    AudioController.PlaySound("GoodHitsTheTrolley");
                    ml_need_obj[0] = true;
                    // The punch vector is the current scale plus 20%, with z 2; a slot scale of 1
                    // gives (1.2, 1.2, 2). It lasts 0.5 s with 10 vibrations.
                    mv_PanelItem.transform.GetChild(0).GetChild(0).transform.DOPunchScale(new Vector3(mv_PanelItem.transform.GetChild(0).GetChild(0).transform.localScale.x + mv_PanelItem.transform.GetChild(0).GetChild(0).transform.localScale.x * 0.2f, mv_PanelItem.transform.GetChild(0).GetChild(0).localScale.y + mv_PanelItem.transform.GetChild(0).GetChild(0).transform.localScale.x * 0.2f, 2), 0.5f, 10, 1f);
                    mv_PanelItem.transform.GetChild(0).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    ml_need_obj[0] = false;
                    mv_PanelItem.transform.GetChild(0).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                }
                break;

            case C_Enums.typeItems.body:
                if (level == C_Enums.Level.Easy)
                    if (Instance.ml_need_obj[1] == true)
                        return;

                mv_body.GetComponent<SpriteRenderer>().sprite = item.GetComponent<SpriteRenderer>().sprite;
                mv_body.transform.localPosition = Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_body;
                mv_body.transform.localScale = Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].ms_body;

                // Only suit 1 shows the body's parent renderer, the same rule f_Init applies.
                if (item.GetComponent<C_StoreItem>().mv_number_suit == 1)
                {
                    mv_body.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    mv_body.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }

                if (item.GetComponent<C_StoreItem>().need)
                {
                    ml_need_obj[1] = true;
                    AudioController.PlaySound("GoodHitsTheTrolley");
                    f_ActiveSoundGood();

                    mv_PanelItem.transform.GetChild(1).GetChild(0).DOPunchScale(new Vector3(mv_PanelItem.transform.GetChild(1).GetChild(0).localScale.x + mv_PanelItem.transform.GetChild(1).GetChild(0).localScale.x * 0.1f, mv_PanelItem.transform.GetChild(1).GetChild(0).localScale.y + mv_PanelItem.transform.GetChild(1).GetChild(0).localScale.y * 0.1f, 2), 0.5f, 10, 1f);
                    mv_PanelItem.transform.GetChild(1).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    ml_need_obj[1] = false;
                    mv_PanelItem.transform.GetChild(1).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                }
                break;

            case C_Enums.typeItems.boots:
                if (level == C_Enums.Level.Easy)
                    if (Instance.ml_need_obj[2] == true)
                        return;

                // Every leg gets the same sprite and position, and the legs keep their own scale.
                for (int i = 0; i < ml_leg.Count; i++)
                {
                    ml_leg[i].GetComponent<SpriteRenderer>().sprite = item.GetComponent<SpriteRenderer>().sprite;
                    ml_leg[i].transform.localPosition = Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_leg;
                }


                if (item.GetComponent<C_StoreItem>().need)
                {
                    ml_need_obj[2] = true;
                    AudioController.PlaySound("GoodHitsTheTrolley");
                    f_ActiveSoundGood();

                    mv_PanelItem.transform.GetChild(3).GetChild(0).DOPunchScale(new Vector3(mv_PanelItem.transform.GetChild(3).GetChild(0).localScale.x + mv_PanelItem.transform.GetChild(3).GetChild(0).localScale.x * 0.2f, mv_PanelItem.transform.GetChild(3).GetChild(0).localScale.y + mv_PanelItem.transform.GetChild(3).GetChild(0).localScale.x * 0.2f, 2), 0.5f, 10, 1f);
                    mv_PanelItem.transform.GetChild(3).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    ml_need_obj[2] = false;
                    mv_PanelItem.transform.GetChild(3).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                }
                break;

            case C_Enums.typeItems.hand:
                if (level == C_Enums.Level.Easy)
                    if (Instance.ml_need_obj[3] == true)
                        return;

                mv_thing.GetComponent<SpriteRenderer>().sprite = item.GetComponent<SpriteRenderer>().sprite;
                mv_thing.transform.localPosition = Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_thing;
                mv_thing.transform.localScale = Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].ms_thing;
                // The hand keeps its world x and y rotation and takes its z angle from the table.
                mv_thing.transform.localEulerAngles = new Vector3(mv_thing.transform.eulerAngles.x, mv_thing.transform.eulerAngles.y, Instance.ml_OnPeppaPositionItem[item.GetComponent<C_StoreItem>().mv_number_suit - 1].mr_z);
                if (item.GetComponent<C_StoreItem>().need)
                {
                    ml_need_obj[3] = true;
                    AudioController.PlaySound("GoodHitsTheTrolley");
                    f_ActiveSoundGood();

                    mv_PanelItem.transform.GetChild(2).GetChild(0).transform.DOPunchScale(new Vector3(mv_PanelItem.transform.GetChild(2).GetChild(0).localScale.x + mv_PanelItem.transform.GetChild(2).GetChild(0).localScale.x * 0.2f, mv_PanelItem.transform.GetChild(2).GetChild(0).localScale.y + mv_PanelItem.transform.GetChild(2).GetChild(0).localScale.x * 0.2f, 2), 0.5f, 10, 1f);
                    mv_PanelItem.transform.GetChild(2).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    ml_need_obj[3] = false;
                    mv_PanelItem.transform.GetChild(2).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                }
                break;
        }

        //чтобы новая вещь могла прийти на место
        item.GetComponent<C_StoreItem>().isBusy = false;
        // Retires the piece the same way a shelf refill does, but also moves it to the pool's
        // local zero. The cell is left empty for the next refill of that bar.
        Destroy(item.GetComponent<BoxCollider>());
        item.GetComponent<C_StoreItem>().need = false;
        item.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        item.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.5f);
        item.transform.parent = poolContainer.transform;
        item.GetComponent<SpriteRenderer>().sortingOrder = -15;
        item.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -15;
        item.transform.localPosition = Vector3.zero;
        // Checked here and again at the end of f_PeppaJump, which comes about 0.3 s later.
        f_Finish();
    }

    public IEnumerator f_RandomEvent()
    {
        // Waits a whole number of seconds from 5 to 15. It then either sets the switcher moving,
        // which ends the chain, or starts itself again. It is started by name so that f_Pause and
        // f_Finish can stop it. Example: a roll of 1 after 8 s starts a new wait of 5 to 15 s.
        if (!stop_event)
        {
            float temp_f = Random.Range(5, 16);

            yield return new WaitForSeconds(temp_f);

            int temp = Random.Range(0, 2);

            switch (temp)
            {
                case 0:
                    mv_switcher._move = true;
                    break;
                case 1:
                    StartCoroutine("f_RandomEvent");
                    break;
            }
        }
    }

    public IEnumerator f_GeorgeSwitchEvent()
    {
        // mv_George jumps and turns the switch on. 0.5 s later the switch turns off and mv_Dark is
        // shown for 3 s. These waits keep counting through a pause, so the isPaused loops only
        // hold back each next step until resume.
        StartCoroutine("f_GeorgeJump");
        mv_switcher.f_SwitchOn();
        yield return new WaitForSeconds(0.5f);
        while (isPaused)
        {
            yield return new WaitForEndOfFrame();
        }
        mv_switcher.f_SwitchOff();
        mv_Dark.SetActive(true);
        yield return new WaitForSeconds(3f);
        while (isPaused)
        {
            yield return new WaitForEndOfFrame();
        }
        mv_Dark.SetActive(false);
    }

    /// <summary>
    /// Returns the clicked weight to its pool at local zero, drawn behind everything. The jump lock
    /// stays on: f_PeppaJumpDown releases it when the jump ends.
    /// </summary>
    void f_HippoGoDown(GameObject girya)
    {
        jump_access = false;
        girya.transform.parent = Instance.mv_MoveGmo.transform.GetChild(0);
        girya.transform.parent = poolGirya.transform;
        girya.GetComponent<SpriteRenderer>().sortingOrder = -15;
        girya.transform.localPosition = Vector3.zero;
    }

    void f_ThrowDown()
    {
        // Collects pieces not yet knocked down that lie strictly between 1 and 2 units right of
        // mv_George in world x and below y 2. Example: with mv_George at x 0, a piece at (1.5, 1)
        // qualifies, and one at x 2.0 or y 2.0 does not. ml_InstanceObject repeats reused pieces,
        // so a piece listed twice has double the odds.
        for (int i = 0; i < ml_InstanceObject.Count; i++)
        {
            if (!ml_InstanceObject[i].GetComponent<C_StoreItem>().down)
            {
                {
                    //параметры дистанции 
                    if (ml_InstanceObject[i].transform.position.x - Instance.mv_George.transform.position.x > 1)
                    {
                        if (ml_InstanceObject[i].transform.position.x - Instance.mv_George.transform.position.x < 2)
                        {
                            //высота, ниже которой вещь можно сбросить
                            if (ml_InstanceObject[i].transform.position.y < 2)
                            {
                                _nearObj.Add(ml_InstanceObject[i]);
                            }
                        }
                    }
                }
            }
        }
        if (_nearObj.Count > 0)
        {
            // One random candidate falls. mv_George jumps, and the piece moves under the floor
            // mover so it scrolls with the floor.
            StartCoroutine("f_GeorgeJump");
            int temp = Random.Range(0, _nearObj.Count);
            _nearObj[temp].transform.parent = Instance.mv_MoveGmo.transform.GetChild(0);
            _nearObj[temp].GetComponent<BoxCollider>().size = new Vector3(_nearObj[temp].GetComponent<BoxCollider>().size.x, _nearObj[temp].GetComponent<BoxCollider>().size.y, 10);
            // Pieces with textures over 110 px on either side land at y -1.5 and smaller ones at
            // -2.8. Each falls in one 1 s linear jump, 2 units high.
            if (_nearObj[temp].GetComponent<SpriteRenderer>().sprite.texture.height > 110 ||
                _nearObj[temp].GetComponent<SpriteRenderer>().sprite.texture.width > 110)
            {
                _nearObj[temp].transform.DOJump(new Vector3(_nearObj[temp].transform.position.x, -1.5f, _nearObj[temp].transform.position.z), 2, 1, 1).SetEase(Ease.Linear);
            }
            else
            {
                _nearObj[temp].transform.DOJump(new Vector3(_nearObj[temp].transform.position.x, -2.8f, _nearObj[temp].transform.position.z), 2, 1, 1).SetEase(Ease.Linear);
            }
            _nearObj[temp].GetComponent<SpriteRenderer>().sortingOrder = 7;
            _nearObj[temp].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 6;
            // With down set, a later press on this piece starts a drag instead of dressing, and
            // the piece is left out of later throw-downs.
            _nearObj[temp].GetComponent<C_StoreItem>().down = true;
            // Cleared after each throw, because the list is reused across calls.
            _nearObj.Clear();
        }
    }
}
