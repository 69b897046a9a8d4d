/*
 * Whenever this component is enabled, moves each listed Transform to its paired local position,
 * restoring a fixed layout.
 */
using UnityEngine;

[System.Serializable]
public class MGPair_Transform_Position
{
    public Transform t;
    public Vector3 p;
}

public class MGSetPositions : MonoBehaviour
{
    public MGPair_Transform_Position[] transPos;

    private void OnEnable()
    {
        foreach (MGPair_Transform_Position pair in transPos)
        {
            pair.t.localPosition = pair.p;
        }
    }
}
