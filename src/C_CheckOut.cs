/*
 * Slides the object along local x to 9 at the scene's shared speed while _move is set. On arrival
 * it stops the scene's scrolling and switches both characters from jumping or running to joy. It
 * then plays a laugh and, 0.9 seconds later, hands over to the scene controller's end routine.
 */
using UnityEngine;
using System.Collections;

public class C_CheckOut : MonoBehaviour
{
    public bool _move = false;

    public TextMesh text;

    void Start()
    {
    }

    void Update()
    {
        if(_move)
        {
            f_MoveIn();
        }
    }

    private void f_MoveIn()
    {
        float _moveDistanse = C_Scene3Controll.Instance.speed * Time.deltaTime;

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(9f, transform.localPosition.y, transform.localPosition.z ), _moveDistanse);

        // The 0.05 tolerance ends the approach; clearing _move means f_MoveIn stops being called,
        // so the joy coroutine starts only once, and zeroing the shared speed halts everything
        // else that reads it.
        if(Vector3.Distance(transform.localPosition, new Vector3(9f, transform.localPosition.y, transform.localPosition.z)) < 0.05)
        {
            _move = false;
            C_Scene3Controll.Instance.speed = 0;
            StartCoroutine("f_Joy");
        }
    }

    private IEnumerator f_Joy()
    {
        C_Scene3Controll.Instance.mv_Peppa.f_Animation(C_Enums.Action.Jump, false);
        C_Scene3Controll.Instance.mv_Peppa.f_Animation(C_Enums.Action.Joy, true);
        C_Scene3Controll.Instance.mv_Peppa.f_Animation(C_Enums.Action.Run, false);

        C_Scene3Controll.Instance.mv_George.f_Animation(C_Enums.Action.Jump, false);
        C_Scene3Controll.Instance.mv_George.f_Animation(C_Enums.Action.Joy, true);
        C_Scene3Controll.Instance.mv_George.f_Animation(C_Enums.Action.Run, false);
        
        AudioController.PlaySound("kidsShortLaughter");
        // The pause gives the laugh and joy animation time to play before the scene ends.
        yield return new WaitForSeconds(0.9f);
        C_Scene3Controll.Instance.f_EndProperty();

    }
    
}
