/*
 * Plays the shot animation of the first module that is still usable, and reports completion
 * through the callback given to Play.
 */
using UnityEngine;

public class MGBossShotSet : MonoBehaviour
{
    public Animator anim;
    public string[] animNames;
    public MGBaseModule[] modules;

    public void Play(System.Action onComplete = null)
    {
        this.onComplete = onComplete;
        shotIndex = GetFirstAlive();

        // When every module is dead or inactive, the callback runs at once.
        if (shotIndex >= 0)
        {
            // Normalized time 0 restarts the state even if it is already playing.
            anim.Play(animNames[shotIndex], -1, 0);
        }
        else
        {
            OnComplete();
        }
    }

    public int GetFirstAlive()
    {
        int res = -1;
        shotIndex = 0;

        while (shotIndex < modules.Length)
        {
            // A null slot counts as usable, so its animation is still chosen.
            if (modules[shotIndex] == null || (!modules[shotIndex].isDead && modules[shotIndex].gameObject.activeInHierarchy))
            {
                res = shotIndex;
                break;
            }

            shotIndex++;
        }

        return res;
    }

    int shotIndex = 0;
    /// <summary>
    /// Overwritten by every Play; OnComplete runs whichever callback was stored last.
    /// </summary>
    System.Action onComplete;

    public void OnComplete()
    {
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
