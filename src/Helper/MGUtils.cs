/*
 * Small helpers: editor check, random value with random sign, safe tween kill, point on a circle,
 * angle wrapping and 2D facing angle.
 */
using DG.Tweening;
using UnityEngine;

public static class MGUtils
{
    public static bool isOnEditor
    {
        get { return Application.isEditor; }
    }

    public static float GetRandomPosOrNeg(float min = 0f, float max = 1f)
    {
        float value = Random.Range(min, max);
        // The magnitude comes from Random.Range(min, max) and the sign is flipped half the time,
        // so defaults give values in -1 to 1.
        return Random.value < 0.5f ? -value : value;
    }

    public static void KillTween(Tween tween)
    {
        if (tween != null && tween.IsActive())
        {
            tween.Kill();
        }
    }

    public static Vector2 PointOnArc(float radius, float angleDeg)
    {
        float rad = angleDeg * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(rad) * radius, Mathf.Sin(rad) * radius);
    }

    /// <summary>
    /// C# % keeps the sign, so negatives are shifted up: -30 gives 330 and 725 gives 5.
    /// </summary>
    public static float FullAngleTo360(float angle)
    {
        angle %= 360f;
        return angle < 0f ? angle + 360f : angle;
    }

    /// <summary>
    /// Angle in degrees from the x axis, from -180 to 180, of the vector pointing from from to
    /// target.
    /// </summary>
    public static float Get2DRotationToward(Vector3 target, Vector3 from)
    {
        Vector3 dir = target - from;
        return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
    }
}
