/*
 * Restarts one named state from time zero on layer 0 of each side Animator.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MGSpaceshipAnimEvent : MonoBehaviour
{
    public Animator[] sides;

    public void PlaySideAnim(string state)
    {
        foreach (var side in sides)
        {
            side.Play(state, 0, 0);
        }
    }
}
