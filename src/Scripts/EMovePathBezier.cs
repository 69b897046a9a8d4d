/*
 * Calls StartRun in Start when delayStart is zero, otherwise schedules it by method name after
 * delayStart seconds.
 */
using DG.Tweening;
using UnityEngine;

public class EMovePathBezier : MonoBehaviour
{
    public string pathName;
    public float speed;
    public float delayStart;
    void Start()
    {
        if (delayStart == 0)
            StartRun();
        else
        {
            Invoke("StartRun", delayStart);
        }
    }

    void StartRun()
    {
    }
}
