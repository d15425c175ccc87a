/*
 * Drives a character's Animator, and lets the character catch falling store items through trigger
 * collisions, dressing outfit slots held by the C_Scene3Controll singleton. f_Animation maps each
 * C_Enums.Action to one animator parameter, which the enabled flag sets or clears. When an object
 * tagged "item" with its down flag set enters the trigger before game over, it is parked in the
 * pool container, dimmed and stripped of its collider. Its sprite then goes to the slot named by
 * body_part, and that slot's flag in ml_need_obj and its panel marker are updated. Every caught
 * item ends with a call to f_Finish.
 */
using UnityEngine;
using DG.Tweening;

public class C_Person : MonoBehaviour
{
    /// <summary>
    /// Chooses where the Animator lives: 0 means on the first child, any other value means on this
    /// object itself.
    /// </summary>
    public int id_anim;

    /// <summary>
    /// Looked up again on every access rather than cached, so each SetBool below performs its own
    /// GetComponent call.
    /// </summary>
    public Animator Animator
    {
        get
        {
            if (id_anim == 0)
                return transform.GetChild(0).GetComponent<Animator>();
            else
                return transform.GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Sets the same parameter that f_Animation(Run, true) sets, and never clears it.
    /// </summary>
    public void f_PeppaRun()
    {
        Animator.SetBool("run", true);
    }

    /// <summary>
    /// Each action touches exactly one parameter. Down maps to go_down, Walk to go and SitTalk to
    /// sit_talk; the rest use their lowercase names. Other parameters are left as they are, so an
    /// earlier action stays active until its own disabling call.
    /// </summary>
    public void f_Animation(C_Enums.Action action, bool enabled)
    {
        switch (action)
        {
            case C_Enums.Action.Idle:

                if (enabled == true)
                {
                    Animator.SetBool("idle", true);
                }
                else
                {
                    Animator.SetBool("idle", false);
                }
                break;
            case C_Enums.Action.Jump:

                if (enabled == true)
                {
                    Animator.SetBool("jump", true);
                }
                else
                {
                    Animator.SetBool("jump", false);
                }
                break;
            case C_Enums.Action.Run:

                if (enabled == true)
                {
                    Animator.SetBool("run", true);
                }
                else
                {
                    Animator.SetBool("run", false);
                }
                break;
            case C_Enums.Action.Down:

                if (enabled == true)
                {
                    Animator.SetBool("go_down", true);
                }
                else
                {
                    Animator.SetBool("go_down", false);
                }
                break;
            case C_Enums.Action.Joy:

                if (enabled == true)
                {
                    Animator.SetBool("joy", true);
                }
                else
                {
                    Animator.SetBool("joy", false);
                }
                break;
            case C_Enums.Action.Talk:

                if (enabled == true)
                {
                    Animator.SetBool("talk", true);
                }
                else
                {
                    Animator.SetBool("talk", false);
                }
                break;
            case C_Enums.Action.Walk:

                if (enabled == true)
                {
                    Animator.SetBool("go", true);
                }
                else
                {
                    Animator.SetBool("go", false);
                }
                break;

            case C_Enums.Action.Stay:
                if (enabled == true)
                {
                    Animator.SetBool("stay", true);
                }
                else
                {
                    Animator.SetBool("stay", false);
                }
                break;

            // Waving is an integer parameter, not a bool. Enabling picks variant 1 or 2 with equal
            // odds, because the int form of Random.Range excludes its upper bound 2. Disabling
            // writes 0.
            case C_Enums.Action.Waving:
                if (enabled == true)
                {
                    if (Random.Range(0, 2) == 0)
                        Animator.SetInteger("waving", 1);
                    else
                    {
                        Animator.SetInteger("waving", 2);
                    }
                }
                else
                {
                    Animator.SetInteger("waving", 0);
                }
                break;
            case C_Enums.Action.Sit:
                if (enabled == true)
                {
                    Animator.SetBool("sit", true);
                }
                else
                {
                    Animator.SetBool("sit", false);
                }
                break;
            case C_Enums.Action.SitTalk:
                if (enabled == true)
                {
                    Animator.SetBool("sit_talk", true);
                }
                else
                {
                    Animator.SetBool("sit_talk", false);
                }
                break;


        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Once game_over_realy is true, contacts are ignored completely and the item keeps all its
        // flags.
        if (C_Scene3Controll.Instance.game_over_realy == false)
        {
            // The tag is checked first: only items carry a C_StoreItem.
            if (other.gameObject.tag == "item")
                if (other.GetComponent<C_StoreItem>().down == true)
                {
                    // Moves the item under the pool container, at that container's local origin.
                    other.transform.parent = C_Scene3Controll.Instance.poolContainer.transform;
                    other.transform.localPosition = Vector3.zero;

                    // Clears the item's down, isBusy and move flags. It also drops both renderers
                    // to sorting order -15 and tints the child half-transparent black, which
                    // darkens it.
                    other.GetComponent<C_StoreItem>().down = false;

                    other.GetComponent<C_StoreItem>().isBusy = false;
                    other.GetComponent<C_StoreItem>().move = false;
                    other.GetComponent<SpriteRenderer>().sortingOrder = -15;
                    other.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -15;
                    other.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Vector4(0, 0, 0, 0.5f);
                    other.transform.GetChild(0).GetComponent<Animator>().enabled = false;

                    // With its BoxCollider gone, the item cannot enter this trigger again, so each
                    // item is caught once.
                    Destroy(other.GetComponent<BoxCollider>());
                    print("azaz");
                    // Each slot uses a fixed ml_need_obj index (headdress 0, body 1, boots 2, hand
                    // 3) and a fixed mv_PanelItem child (0, 1, 3, 2). The boots and hand panel
                    // children are therefore swapped relative to their flag indices.
                    switch (other.GetComponent<C_StoreItem>().body_part)
                    {
                        case C_Enums.typeItems.headdress:
                           // On the Easy level a slot already holding a required piece is locked: a
                           // later drop leaves the switch without dressing her.
                           if (C_Scene3Controll.level == C_Enums.Level.Easy)
                                if (C_Scene3Controll.Instance.ml_need_obj[0] == true)
                                    break;
                            C_Scene3Controll.Instance.mv_head.GetComponent<SpriteRenderer>().sprite = other.GetComponent<SpriteRenderer>().sprite;
                            // mv_number_suit is 1-based: suit 1 reads ml_OnPeppaPositionItem[0],
                            // suit 5 reads entry 4. The same offset is used for every slot below.
                            C_Scene3Controll.Instance.mv_head.transform.localPosition = C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_head;
                            C_Scene3Controll.Instance.mv_head.transform.localScale = C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].ms_head;

                            // A required piece marks its slot as done and shows the panel marker.
                            // A piece that is not required clears the slot instead. If the slot
                            // was done, the marker punches first and is hidden when the tween
                            // completes; otherwise it is hidden at once.
                            if (other.GetComponent<C_StoreItem>().need == true)
                            {
                                C_Scene3Controll.Instance.ml_need_obj[0] = true;
                                C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else
                            {
                                // The punch vector is the parent's scale plus 10%, with z fixed at
                                // 2. A parent scale of (2, 3) gives (2.2, 3.3, 2). It runs for 0.5
                                // s with vibrato 10 and elasticity 1. The child is what shakes,
                                // while the parent's renderer is the one hidden.
                                if (C_Scene3Controll.Instance.ml_need_obj[0] == true)
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).transform.DOPunchScale(new Vector3(C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).parent.localScale.x + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).parent.localScale.x * 0.1f, C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).parent.localScale.y + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).parent.localScale.y * 0.1f, 2), 0.5f, 10, 1).OnComplete(delegate { C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = false; });
                                else
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(0).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = false;
                                C_Scene3Controll.Instance.ml_need_obj[0] = false;
                            }

                            break;
                        case C_Enums.typeItems.body:
                            if (C_Scene3Controll.level == C_Enums.Level.Easy)
                                if (C_Scene3Controll.Instance.ml_need_obj[1] == true)
                                    break;
                            C_Scene3Controll.Instance.mv_body.GetComponent<SpriteRenderer>().sprite = other.GetComponent<SpriteRenderer>().sprite;
                            C_Scene3Controll.Instance.mv_body.transform.localPosition = C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_body;
                            C_Scene3Controll.Instance.mv_body.transform.localScale = C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].ms_body;

                            // Suit 1 is the only suit that turns on the renderer of the body's
                            // parent. Every other suit turns it off.
                            if (other.GetComponent<C_StoreItem>().mv_number_suit == 1)
                                C_Scene3Controll.Instance.mv_body.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                            else
                                C_Scene3Controll.Instance.mv_body.transform.parent.GetComponent<SpriteRenderer>().enabled = false;

                            if (other.GetComponent<C_StoreItem>().need == true)
                            {
                                C_Scene3Controll.Instance.ml_need_obj[1] = true;
                                C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else
                            {
                                if (C_Scene3Controll.Instance.ml_need_obj[1] == true)
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).transform.DOPunchScale(new Vector3(C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).parent.localScale.x + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).parent.localScale.x * 0.1f, C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).transform.parent.localScale.y + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).parent.localScale.y * 0.1f, 2), 0.5f, 10, 1).OnComplete(delegate { C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = false; });
                                else
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(1).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = false;
                                C_Scene3Controll.Instance.ml_need_obj[1] = false;
                            }
                            break;
                        case C_Enums.typeItems.boots:
                            if (C_Scene3Controll.level == C_Enums.Level.Easy)
                                if (C_Scene3Controll.Instance.ml_need_obj[2] == true)
                                    break;
                            // Boots set the sprite and position on every leg. Unlike the other
                            // slots, they leave the scale unchanged.
                            for (int i = 0; i < C_Scene3Controll.Instance.ml_leg.Count; i++)
                            {
                                C_Scene3Controll.Instance.ml_leg[i].GetComponent<SpriteRenderer>().sprite = other.GetComponent<SpriteRenderer>().sprite;
                                C_Scene3Controll.Instance.ml_leg[i].transform.localPosition = C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_leg;
                            }

                            if (other.GetComponent<C_StoreItem>().need == true)
                            {
                                C_Scene3Controll.Instance.ml_need_obj[2] = true;
                                C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = true;
                            }

                            else
                            {
                                if (C_Scene3Controll.Instance.ml_need_obj[2] == true)
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).DOPunchScale(new Vector3(C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).parent.localScale.x + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).parent.localScale.x * 0.1f, C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).transform.parent.localScale.y + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).parent.localScale.y * 0.1f, 2), 0.5f, 10, 1).OnComplete(delegate { C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).transform.parent.GetComponent<SpriteRenderer>().enabled = false; });
                                else
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(3).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = false;
                                C_Scene3Controll.Instance.ml_need_obj[2] = false;
                            }


                            break;
                        case C_Enums.typeItems.hand:
                            if (C_Scene3Controll.level == C_Enums.Level.Easy)
                                if (C_Scene3Controll.Instance.ml_need_obj[3] == true)
                                    break;
                            C_Scene3Controll.Instance.mv_thing.GetComponent<SpriteRenderer>().sprite = other.GetComponent<SpriteRenderer>().sprite;
                            C_Scene3Controll.Instance.mv_thing.transform.localPosition = C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].mp_thing;
                            C_Scene3Controll.Instance.mv_thing.transform.localScale = C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].ms_thing;
                            // Only the z rotation comes from the placement entry. The x and y
                            // rotations are copied from the current world angles.
                            C_Scene3Controll.Instance.mv_thing.transform.localEulerAngles = new Vector3(C_Scene3Controll.Instance.mv_thing.transform.eulerAngles.x, C_Scene3Controll.Instance.mv_thing.transform.eulerAngles.y, C_Scene3Controll.Instance.ml_OnPeppaPositionItem[other.GetComponent<C_StoreItem>().mv_number_suit - 1].mr_z);

                            if (other.GetComponent<C_StoreItem>().need == true)
                            {
                                C_Scene3Controll.Instance.ml_need_obj[3] = true;
                                C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = true;
                            }
                            else
                            {
                                if (C_Scene3Controll.Instance.ml_need_obj[3] == true)
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).transform.DOPunchScale(new Vector3(C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).parent.localScale.x + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).parent.localScale.x * 0.1f, C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).transform.parent.localScale.y + C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).parent.localScale.y * 0.1f, 2), 0.5f, 10, 1).OnComplete(delegate { C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = false; });
                                else
                                    C_Scene3Controll.Instance.mv_PanelItem.transform.GetChild(2).GetChild(0).parent.GetComponent<SpriteRenderer>().enabled = false;
                                C_Scene3Controll.Instance.ml_need_obj[3] = false;
                            }
                            break;
                    }



                    // Cleared on every caught item, including when the Easy-level lock left the
                    // slot unchanged.
                    other.GetComponent<C_StoreItem>().need = false;
                    // Runs after every caught drop so the controller can check whether all slots
                    // are done.
                    C_Scene3Controll.Instance.f_Finish();
                }
        }
    }
}
