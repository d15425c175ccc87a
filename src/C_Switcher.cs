/*
 * Moves its parent left toward x = -7.15 at the scene's shared speed. When the parent comes near
 * George, it may start the scene's George switch event, with probability mv_frequency_switch. On
 * reaching -7.15 it jumps back to x = 10 and starts the scene's random event. f_SwitchOn and
 * f_SwitchOff set the animator's "on" flag.
 */
using UnityEngine;

public class C_Switcher : MonoBehaviour
{
    public bool _move = false;
    public bool _switch = false;
    [Range(0f, 1f)]
    public float mv_frequency_switch;

    public Animator Animator
    {
        get { return this.transform.GetComponent<Animator>(); }
    }

    public void f_Move()
    {

        // _trueSpeed divides speed by the parent's distance from -7.15, so the trigger range 7 +
        // speed * _trueSpeed widens as the parent closes in. For example, speed 2 at x = -3.15
        // gives 2 / 4 = 0.5 and a range of 7 + 1 = 8.
        float _trueSpeed = C_Scene3Controll.Instance.speed / (transform.parent.position.x + 7.15f);
        transform.parent.position = Vector3.MoveTowards(transform.parent.position, new Vector3(-7.15f, transform.parent.position.y, transform.parent.position.z), C_Scene3Controll.Instance.speed * Time.deltaTime);

        if (!_switch && Vector3.Distance(transform.parent.position, C_Scene3Controll.Instance.mv_George.transform.position) < 7.0f + C_Scene3Controll.Instance.speed * _trueSpeed)
        {
            // _switch makes the random roll happen at most once per pass.
            _switch = true;

            float _rnd = Random.Range(0f, 1f);
            if (_rnd < mv_frequency_switch)
            {
                StartCoroutine(C_Scene3Controll.Instance.f_GeorgeSwitchEvent());
            }
        }

        if (transform.parent.position.x <= -7.15f)
        {
            // Clearing both flags lets the next pass, started from x = 10, roll again.
            _move = false;
            _switch = false;
            transform.parent.position = new Vector3(10.0f, transform.parent.position.y, transform.parent.position.z);
            StartCoroutine(C_Scene3Controll.Instance.f_RandomEvent());
        }
    }

    public void f_SwitchOn()
    {
        Animator.SetBool("on", true);
    }
    public void f_SwitchOff()
    {
        Animator.SetBool("on", false);
    }

}
