using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Move() slides the object out by distance on local x and back, moveTm seconds each way, and runs
/// the action at the turn. Unscaled time: the pet screen opens over a paused game.
/// </summary>
public class BackForthMove : MonoBehaviour
{
    public float distance;
    public float moveTm;
    private Action action;
    private float oriX;

    void Awake()
    {
        oriX = transform.localPosition.x;
    }

    public void SetAction(Action action)
    {
        this.action = action;
    }

    public void Move()
    {
        transform.DOLocalMoveX(oriX + distance, moveTm).SetUpdate(true).OnComplete(() =>
        {
            action();
            transform.DOLocalMoveX(oriX, moveTm).SetUpdate(true);
        });
    }
}
