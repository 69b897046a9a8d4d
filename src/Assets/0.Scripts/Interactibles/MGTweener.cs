/*
 * Base class with a shared duration and empty PlayForward and Stop hooks for subclasses.
 */
using DG.Tweening;
using UnityEngine;


public class MGTweener : MonoBehaviour
{
    public float duration = 1;

    public virtual void PlayForward(bool reset = true)
    { 
    }

    public virtual void Stop()
    { 
    }
}
