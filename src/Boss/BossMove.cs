/*
 * Moves the object endlessly around a loop of waypoints using DOTween. Each leg lasts speed *
 * moveDurMult seconds, so a larger speed means a slower move, and OnCompleteMove chains the next
 * leg. Waypoints are taken from listtranform when the object is enabled. With NewBossMove set,
 * enabling only loads the waypoints and someone else must call Move. Disabling kills the running
 * tween.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BossMove : MonoBehaviour
{
    public List<Transform> listtranform = new List<Transform>();
    public float speed = 2f;
    public float moveDurMult = 1f;
    public Vector3 moveOffset;
    public bool NewBossMove;
    public int CurrrentPoint;
    [HideInInspector]
    public Transform mTransform;
    [HideInInspector]
    public Tween currentMove;

    readonly List<Vector3> waypoints = new List<Vector3>();

    protected virtual void Awake()
    {
        mTransform = transform;
    }

    protected virtual void OnEnable()
    {
        if (mTransform == null)
        {
            mTransform = transform;
        }
        InitWaypoints();
        if (!NewBossMove)
        {
            Move();
        }
    }

    protected virtual void OnDisable()
    {
        if (currentMove != null && currentMove.IsActive())
        {
            currentMove.Kill();
        }
        currentMove = null;
    }

    public void InitWaypoints()
    {
        // Positions are copied, so later movement of the listed transforms is ignored until this
        // runs again; null entries are skipped.
        waypoints.Clear();
        foreach (Transform t in listtranform)
        {
            if (t != null)
            {
                waypoints.Add(t.position);
            }
        }
        // Reset to 0, so the first Move goes to index 1. With 3 points the order is 1, 2, 0, 1,
        // and so on.
        CurrrentPoint = 0;
    }

    public void Move()
    {
        // Stops the chain when there are no points or the component is disabled, so a tween
        // finishing after disable does not restart movement.
        if (waypoints.Count == 0 || !isActiveAndEnabled)
        {
            return;
        }
        if (currentMove != null && currentMove.IsActive())
        {
            currentMove.Kill();
        }
        // The modulo wraps the index, and moveOffset shifts every target by the same amount.
        CurrrentPoint = (CurrrentPoint + 1) % waypoints.Count;
        currentMove = mTransform.DOMove(waypoints[CurrrentPoint] + moveOffset, speed * moveDurMult).SetEase(Ease.InOutSine).OnComplete(OnCompleteMove);
    }

    /// <summary>
    /// Virtual so subclasses can change what happens between legs.
    /// </summary>
    public virtual void OnCompleteMove()
    {
        Move();
    }
}
