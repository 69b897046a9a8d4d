/*
 * Slides the boss sideways to meet a pong ball. Each frame while playing and the ball is moving,
 * it projects the ball's path onto the horizontal line through the shield. It then eases toward
 * that x plus a random jitter. Play and Stop hand control to and from MGBossMove, holding its
 * waypoint movement and keeping the boss straight.
 */
using UnityEngine;

public class MGBossMovePong : MonoBehaviour
{
    public MGBossController owner;
    public bool isPlaying = false;
    public int limitX = 3;
    float offset = 1.2f;
    float cOffset;
    public float moveSpeed = 3;
    public float offsetRefresh = 1;
    float tillNextOffset = -1;

    Vector3 impactPoint;
    bool isImpact = false;

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }

        if (MGPongBall.instance.isMoving)
        {
            // Intersects the ball's velocity line with a horizontal line through the shield,
            // predicting where the ball will cross it.
            isImpact = Math3d.LineLineIntersection(out impactPoint, 
                MGPongBall.instance.transform.position, MGPongBall.instance.rig.velocity.normalized,
                owner.shield.transform.position, Vector3.right);

            Vector3 pos = new Vector3(0, transform.position.y);

            // The target is held inside ±limitX.
            impactPoint.x = Mathf.Clamp(impactPoint.x, -limitX, limitX);
            pos = new Vector3(impactPoint.x + cOffset, transform.position.y);
            if (transform.position != pos)
            {
                // The interpolation factor is deltaTime × moveSpeed, cut to 30% unless the ball
                // moves upward. At 60 fps with moveSpeed 3, that closes 5% of the gap per frame,
                // or 1.5% otherwise.
                transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * moveSpeed * (MGPongBall.instance.rig.velocity.y > 0 ? 1 : 0.3f));
            }

            // tillNextOffset starts at -1, so the first frame rolls a jitter in [-1.2, 1.2]; it is
            // rerolled every offsetRefresh seconds.
            if (tillNextOffset > 0)
            {
                tillNextOffset -= Time.deltaTime;
            }
            else
            {
                tillNextOffset = offsetRefresh;
                cOffset = UnityEngine.Random.Range(-offset, offset);
            }
        }
    }

    public void Play()
    {
        isPlaying = true;
        // In NewBossMove mode, the current leg is stopped with completion, and isUsingBeam makes
        // MGBossMove queue further moves. Otherwise the tween is only killed.
        if (owner.mgBossMove.NewBossMove)
        {
            owner.mgBossMove.StopMoving();
            owner.isUsingBeam = true;
        }
        else
        {
            owner.mgBossMove.StopMoving(false);
        }

        owner.mgBossMove.KeepStraight(true);
    }

    public void Stop()
    {
        isPlaying = false;
        if (owner.mgBossMove.NewBossMove)
        {
            owner.isUsingBeam = false;
        }
        else
        {
            // Only the older mode needs an explicit restart. In NewBossMove mode, clearing
            // isUsingBeam lets the queued move run from MGBossMove.Update.
            owner.mgBossMove.ResumeMoving();
        }

        owner.mgBossMove.KeepStraight(false);
    }
}
