/*
 * Rate-limits chat sends in real time. A send is allowed, and its time stamped, only when
 * minSecondsBetweenMsg has passed since the last allowed send; the first send always passes. The
 * wait rounds up, so 1.2 seconds left shows 2.
 */
using UnityEngine;

public class ChatTimeValidator
{
    public float minSecondsBetweenMsg = 3f;
    private float mLastSendTime = float.MinValue;

    public int WaitingTimeForNextMsg
    {
        get { return Mathf.Max(0, Mathf.CeilToInt(minSecondsBetweenMsg - (Time.realtimeSinceStartup - mLastSendTime))); }
    }

    public bool IsCanSendNextMsg()
    {
        if (mLastSendTime != float.MinValue && Time.realtimeSinceStartup - mLastSendTime < minSecondsBetweenMsg)
        {
            return false;
        }
        mLastSendTime = Time.realtimeSinceStartup;
        return true;
    }
}
