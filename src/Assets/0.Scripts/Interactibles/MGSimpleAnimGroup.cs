/*
 * Restarts one named state from its beginning on every listed Animator at once.
 */
using UnityEngine;

public class MGSimpleAnimGroup : MonoBehaviour
{
    public Animator[] anims;

    public void Play(string clipName)
    {
        foreach (var a in anims)
        {
            a.Play(clipName, -1, 0);
        }
    }
}
