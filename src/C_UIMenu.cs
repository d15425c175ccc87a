/*
 * Toggles a pause menu. f_Pause and f_Play each hand off to the other when called in the wrong
 * state, so either one works as a toggle, and Escape calls f_Pause. Both return at once while
 * there is no C_Clock instance.
 */
using UnityEngine;
using DG.Tweening;

public class C_UIMenu : MonoBehaviour
{

    private bool isPause = false;

    public Transform container;
    public GameObject pauseText;
    public GameObject pauseButton;

    public void f_Pause()
    {
        if (!C_Clock.Instance) return;

        if (isPause)
        {
            f_Play();
            return;
        }

        isPause = true;

        C_Clock.Instance._stop = true;
        C_Scene3Controll.Instance.f_Pause(true);

        pauseText.SetActive(true);
        pauseButton.SetActive(false);

        // DOKill stops a slide still in progress. SetUpdate(true) runs the tween on unscaled time,
        // so it keeps moving even if pausing the scene halts scaled time.
        container.DOKill();
        container.DOLocalMoveY(-225f, 0.4f).SetUpdate(true);


    }

    public void f_Play()
    {
        if (!C_Clock.Instance) return;

        if (!isPause)
        {
            f_Pause();
            return;
        }

        isPause = false;

        C_Clock.Instance._stop = false;
        // Clearing _stop is followed by a fresh start of the clock's rotation coroutine, run on
        // this menu object.
        StartCoroutine(C_Clock.Instance.f_Rotate());
        C_Scene3Controll.Instance.f_Pause(false);

        pauseText.SetActive(false);
        pauseButton.SetActive(true);

        container.DOKill();
        container.DOLocalMoveY(-500f, 0.4f).SetUpdate(true);
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))   f_Pause();
    }
}
