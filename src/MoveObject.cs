/*
 * Moves a UI element toward endPlace with DOTween: a tween that starts at Start, and a one-off
 * flight from the character's screen position. When the flight's tween is killed, the element is
 * hidden, reset to startPlace and OnMoveComplete is fired.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class MoveObject : MonoBehaviour
{
    public RectTransform startPlace;
    public RectTransform endPlace;
    public RectTransform movebleTransform;

    public float duration;

    Tween tween;

    public Action OnMoveComplete;
    public bool isNeedLoops = true;

    // Use this for initialization
    void Start()
    {
        // A value of -1 repeats the Start tween indefinitely, with each pass restarting from its
        // beginning.
        int loopsCount = isNeedLoops ? -1 : 0;
        tween = movebleTransform.DOMove(endPlace.position, duration).SetLoops(loopsCount, LoopType.Restart);
    }

    void OnDisable()
    {
        tween.Kill();
    }

    [ContextMenu("Move")]
    public void Move()
    {
        tween.Kill();
        movebleTransform.position = Camera.main.WorldToScreenPoint(MainController.instance.characterControl.transform.position);
        movebleTransform.gameObject.SetActive(true);
        // OnKill runs when DOTween auto-kills the finished tween and also when OnDisable or the
        // next Move kills it. The next Move sets its start position after that reset.
        tween = movebleTransform.DOMove(endPlace.position, duration)
            .OnKill(() => {
                if (OnMoveComplete != null)
                    OnMoveComplete();
                movebleTransform.gameObject.SetActive(false);
                movebleTransform.position = startPlace.position;
            });
    }
}
