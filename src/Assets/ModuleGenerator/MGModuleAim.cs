/*
 * Rotates this object about Z toward the player while aiming, then clamps its local angle between
 * minAngle and maxAngle. StartAim begins tracking and kills any recovery tween so the two don't
 * compete. StopAim ends tracking and tweens the local rotation back to zero over recoverTime.
 * Outside the Playing state the rotation stays where it is.
 */
using UnityEngine;
using DG.Tweening;

public class MGModuleAim : MonoBehaviour {
    public bool aimOnStart;
    public float minAngle = -15f;
    public float maxAngle = 60f;
    public float trackSpeed = 180f;
    public float recoverTime = 1f;
    public float offset;
    [HideInInspector]
    public float trackSpeedMult = 1f;

    float toAngle, curAngle, myAngle;
    bool isAiming;

    Tween twn;

    void Update () {
        if (isAiming) {
            if(GameManager.state != GameManager.State.Playing) {
                return;
            }

            toAngle = UbhUtil.GetAngleFromTwoPosition(transform, PlayerController.Instance.transform) + offset;
            myAngle = transform.eulerAngles.z;
            if (trackSpeed > 0) {
                // At trackSpeed 180 and 60 fps the turn is at most about 3 degrees a frame, and a
                // trackSpeed of zero or less snaps straight to the target.
                curAngle = Mathf.MoveTowardsAngle(myAngle, toAngle, Time.deltaTime * trackSpeed * trackSpeedMult); 
            } else  {
                curAngle = toAngle;
            }
            transform.SetEulerAnglesZ(curAngle);
            // Local Z reads 0–360, so up to 180 is clamped to maxAngle and above 180 to 360 +
            // minAngle, which is 345 for -15. A limit of 0 turns that side's clamp off.
            if (transform.localRotation.eulerAngles.z <= 180) {
                if(maxAngle != 0) {
                    if (transform.localRotation.eulerAngles.z > maxAngle) {
                        transform.SetLocalEulerAnglesZ(maxAngle);
                    }
                }
            } else {
                if(minAngle != 0) {
                    if (transform.localRotation.eulerAngles.z < 360 + minAngle) {
                        transform.SetLocalEulerAnglesZ(360 + minAngle);
                    }
                }
            }
        }
    }

    void Start () {
        if (aimOnStart) {
            StartAim();
        }
    }

    public void StartAim() {
        if (!enabled) {
            return;
        }

        if(twn != null) {
            if (twn.IsPlaying()) {
                twn.Kill();
            }
        }
        isAiming = true;
    }

    public void StopAim() {
        isAiming = false;
        twn = transform.DOLocalRotate(Vector3.zero, recoverTime);
    }
}
