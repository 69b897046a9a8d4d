/*
 * Moves a boss along waypoint lists through the inherited move cycle. Each time a leg completes,
 * it decides whether to jump at the player, queue a jump or move until conditions allow, or go on
 * to the next waypoint. Update polls the two queue flags every frame, re-entering OnCompleteMove
 * until a jump or move can start. Chasing is a separate mode, switched by StartChasing and
 * StopChasing, that slides the boss along its own down axis. A jump tweens out, tweens back to the
 * saved local position, then resumes the base cycle without a new jump roll.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

[Serializable]
public class MGWaypointList
{
    public List<Transform> waypoints;
}

public class MGBossMove : BossMove
{
    [HideInInspector]
    public bool isChasingPlayer = false;
    public MGWaypointList[] waypointLists;
    public BossMinimove miniMove;
    public Transform oriPoint;
    public MGBossController owner;
    public GameObject debugObj;
    public float chaseSpeed = 1;
    /// <summary>
    /// Tweened from 0 up to chaseSpeed by StartChasing and back to 0 by StopChasing; the chase ends
    /// only when StopChasing's tween completes.
    /// </summary>
    float _chaseSpeed = 1;
    public int minMainToJump = 1;
    public float jumpDuration = 1;
    Vector3 preJumpPos;
    /// <summary>
    /// Subtracted from the measured distance in ActualJump, so a negative value lengthens the jump;
    /// the default -2 adds two units.
    /// </summary>
    public float safeJumpOffsetToEdge = -2f;
    float jumpDistance = 4;
    float chaseAcceTime = 0.5f;

    Vector3 bottomVector;
    Tween twnChaseAcce;

    public void SwitchWaypointList(int index)
    {
        // The index must lie inside waypointLists; the chosen list replaces the inherited one
        // before InitWaypoints runs.
        listtranform = waypointLists[index].waypoints;
        InitWaypoints();
    }

    public void StartChasing()
    {
        if (isChasingPlayer) return;

        // Any running waypoint tween is killed first so it does not keep moving the boss while
        // chasing.
        if (currentMove != null && currentMove.IsActive())
        {
            currentMove.Kill();
        }

        isChasingPlayer = true;

        if (twnChaseAcce != null && twnChaseAcce.IsActive())
        {
            twnChaseAcce.Kill();
        }

        // Restarting from 0 gives a fresh ramp up to chaseSpeed over chaseAcceTime and replaces
        // any ramp still running.
        _chaseSpeed = 0;
        twnChaseAcce = DOTween.To(() => _chaseSpeed, x => _chaseSpeed = x, chaseSpeed, chaseAcceTime);
    }

    public void StopChasing()
    {
        if (!isChasingPlayer) return;

        if (twnChaseAcce != null && twnChaseAcce.IsActive())
        {
            twnChaseAcce.Kill();
        }

        // The flag stays set until the ramp down finishes. Only then is the waypoint cycle
        // resumed, and only if no other move tween has started meanwhile.
        twnChaseAcce = DOTween.To(() => _chaseSpeed, x => _chaseSpeed = x, 0, chaseAcceTime).OnComplete(() =>
        {
            isChasingPlayer = false;
            if (currentMove == null || !currentMove.IsActive()) OnCompleteMove();
        });
    }

    void Update()
    {
        // A queued jump or move is retried here every frame until OnCompleteMove manages to start
        // it.
        if (isJumpQueued || isMoveQueued)
        {
            OnCompleteMove();
        }

        if (isChasingPlayer)
        {
            // Moves along negative local up at the full chaseSpeed every frame while chasing.
            mTransform.position -= mTransform.up * Time.deltaTime * chaseSpeed;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Fixed vector that ActualJump uses to measure the jump length.
        bottomVector = new Vector3(1, -6.4f);
    }

    bool isJumpQueued = false;
    bool isMoveQueued = false;
    public override void OnCompleteMove()
    {
        try
        {
            // Jump chance for the current phase, or 0 when jumpRate has no entry for that phase.
            var jumpChance = owner.jumpRate.Length >= owner.currentPhase + 1 ? owner.jumpRate[owner.currentPhase] : 0;

            // A queued move blocks jumping. Otherwise the jump branch is taken for a queued jump,
            // or when the player is more than one unit below, the owner's z rotation is in range
            // and the random roll wins.
            if (!isMoveQueued &&
                (isJumpQueued ||
                PlayerController.Instance != null &&
                PlayerController.Instance.transform.position.y < mTransform.position.y - 1 &&
                owner.transform.localRotation.eulerAngles.z > -30 &&
                owner.transform.localRotation.eulerAngles.z < 30 &&
                jumpChance >= UnityEngine.Random.value))
            {
                // The jump waits while the current clip name lacks "_S0" or fewer than
                // minMainToJump main shots have been fired; the queued flag makes Update retry.
                if (!owner.currentClipName.Contains("_S0") || owner.mainShotCount < minMainToJump)
                    isJumpQueued = true;
                else
                    Jump();
            }
            else
            {
                // While moving is disabled or the owner's beam is in use, the next leg is held
                // back and retried from Update.
                if (!isMoveEnabled || owner.isUsingBeam)
                {
                    isMoveQueued = true;
                }
                else
                {
                    isMoveQueued = false;
                    base.OnCompleteMove();
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    public bool hasJumpPre = false;
    bool isMoveEnabled = true;

    public void Jump()
    {
        // With hasJumpPre set, only the pre-jump animation plays; ActualJump is not called here.
        if (hasJumpPre)
        {
            owner.anim.Play("P" + owner.currentPhase + "_JumpPre");
            return;
        }

        ActualJump();
    }

    public void ActualJump()
    {
        // Cleared before the player check, so with no player instance the queued jump is dropped
        // and no tween starts.
        isJumpQueued = false;
        // Saved so EndJump can return to the spot where the jump started.
        preJumpPos = mTransform.localPosition;

        var player = PlayerController.Instance;
        if (player != null)
        {
            // Example: with up (0,1,0), the cross product with (1,-6.4) is (0,0,-1). At position
            // (0,3,0) the difference is (0,-3,-1), with magnitude about 3.16. With the default
            // offset, jumpDistance is about 5.16 and the jump target is (0,-2.16,0).
            var distance = Vector3.Cross(transform.up, bottomVector) - transform.position;
            jumpDistance = distance.magnitude - safeJumpOffsetToEdge;

            // Jump power is the world y plus one, with a single hop; EndJump runs when the tween
            // completes.
            mTransform.DOJump(transform.position - transform.up * jumpDistance, transform.position.y + 1, 1, jumpDuration).SetEase(Ease.OutSine).OnComplete(EndJump);

            owner.anim.Play("P" + owner.currentPhase + "_Jump");
        }
    }

    void EndJump()
    {
        mTransform.DOLocalMove(preJumpPos, 1).OnComplete(OnCompleteJump);
    }

    void OnCompleteJump()
    {
        // Calling the base method directly skips the override's jump roll, so a finished jump goes
        // straight to the inherited move handling.
        base.OnCompleteMove();
    }

    public void ReturnToStart()
    {
        // Stops any playing tween and runs its completion handling before the return tween
        // replaces currentMove.
        StopMoving();

        CurrrentPoint = 0;

        // Duration is speed times moveDurMult; on completion control goes back to OnCompleteMove.
        currentMove = mTransform.DOMove(oriPoint.position, speed * moveDurMult).SetEase(Ease.OutQuint).OnComplete(OnComplete_ReturnToStart);
    }

    public void OnComplete_ReturnToStart()
    {
        OnCompleteMove();
    }

    public void StopMoving(bool complete = true)
    {
        // Only a playing tween is killed; a paused or finished one is left alone and no completion
        // handling runs.
        if (isMoving)
        {
            currentMove.Kill();
            currentMove = null;

            if (complete)
            {
                OnCompleteMove();
            }
        }
    }

    public void ResumeMoving()
    {
        // ResumeMoving does nothing when NewBossMove is set.
        if (NewBossMove ) return;

        Move();
    }

    public bool isMoving
    {
        get
        {
            // A paused tween reads as not moving.
            return currentMove != null && currentMove.IsPlaying();
        }
    }

    public void KeepStraight(bool isOn)
    {
        if (miniMove != null)
        {
            miniMove.keepStraight = isOn;
        }
    }
}
