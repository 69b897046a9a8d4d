// Stand-in for Uni Bullet Hell's UbhUtil: angle helpers (0 degrees = up, counter-clockwise) and target lookup.
using UnityEngine;

public static class UbhUtil
{
    public static float GetShiftedAngle(int wayIndex, float baseAngle, float betweenAngle)
    {
        float shift = (wayIndex + 1) / 2 * betweenAngle;
        return wayIndex % 2 == 0 ? baseAngle - shift : baseAngle + shift;
    }

    public static Transform GetTransformFromTagName(string tagName)
    {
        if (string.IsNullOrEmpty(tagName)) return null;
        GameObject go = GameObject.FindWithTag(tagName);
        return go != null ? go.transform : null;
    }

    public static float GetAngleFromTwoPosition(Transform fromTrans, Transform toTrans)
    {
        if (fromTrans == null || toTrans == null) return 0f;
        Vector3 d = toTrans.position - fromTrans.position;
        return Mathf.Repeat(Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg - 90f, 360f);
    }
}
