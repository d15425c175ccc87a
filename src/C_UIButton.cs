/*
 * Plays an entrance for a UI element when it starts. It records the element's resting scale and
 * local position, then either shifts it away by _offset toward the chosen anchor side or shrinks
 * it to zero. After _delay seconds a DOTween tween brings it back to the resting pose over
 * _duration.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class C_UIButton : MonoBehaviour
{
    [SerializeField]
    private Appearance app;
    [SerializeField]
    private Anchor move;
    [SerializeField]
    private float _offset;
    [SerializeField]
    private float _delay = 0f;
    [SerializeField]
    private float _duration;

    private Vector3 _startScale;
    private Vector3 _startPos;

    void Start()
    {
        // These are read before any offset or shrink is applied, so each tween returns exactly to
        // the pose set in the editor.
        _startScale = transform.localScale;
        _startPos = transform.localPosition;
        StartCoroutine("f_Appearance");
    }

    IEnumerator f_Appearance()
    {
        switch (app)
        {
            case Appearance.Move:
                switch (move)
                {
                    case Anchor.Bottom:
                        // Bottom and Left subtract the offset and Top and Right add it. With
                        // _offset 100 and Anchor.Bottom, a button resting at y 20 starts at y -80
                        // and tweens up to 20.
                        transform.localPosition -= new Vector3(0f, _offset, 0f);
                        yield return new WaitForSeconds(_delay);
                        transform.DOLocalMoveY(_startPos.y, _duration);
                        break;

                    case Anchor.Top:
                        transform.localPosition += new Vector3(0f, _offset, 0f);
                        yield return new WaitForSeconds(_delay);
                        transform.DOLocalMoveY(_startPos.y, _duration);
                        break;

                    case Anchor.Right:
                        transform.localPosition += new Vector3(_offset, 0f, 0f);
                        yield return new WaitForSeconds(_delay);
                        transform.DOLocalMoveX(_startPos.x, _duration);
                        break;

                    case Anchor.Left:
                        transform.localPosition -= new Vector3(_offset, 0f, 0f);
                        yield return new WaitForSeconds(_delay);
                        transform.DOLocalMoveX(_startPos.x, _duration);
                        break;

                    // Other Appearance or Anchor values leave the element where it is, with no
                    // tween.
                    default:
                        break;
                }
                break;

            case Appearance.Scale:
                transform.localScale = Vector3.zero;
                yield return new WaitForSeconds(_delay);
                transform.DOScale(_startScale, _duration);
                break;

            default:
                break;
        }

    }
}
