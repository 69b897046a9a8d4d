/*
 * Base for animations: Play defaults target to its own transform, reloads the loop counter and
 * calls _Play, which spends one loop when any remain. Stop with kill clears remaining loops.
 */
using UnityEngine;

public class MGAnimBase : MonoBehaviour
{
    public MGAnimEvent owner;
    public Transform target;
    public bool loop;
    public int loops;
    protected int _loops;

    public void Play()
    {
        if (target == null)
        {
            target = transform;
        }
        _loops = loops;
        _Play();
    }

    protected virtual void _Play()
    {
        if (_loops > 0)
        {
            _loops--;
        }
    }

    public virtual void Stop(bool kill = false)
    {
        if (kill)
        {
            _loops = 0;
        }
    }
}
