/*
 * When enabled, sets the assigned Animator's "state" integer to 1 and restores normal playback
 * speed, if an Animator is assigned.
 */
using UnityEngine;

public class StartAnimBoss : MonoBehaviour
{
    public Animator mAnimatior;

	void OnEnable ()
    {
		if(mAnimatior != null)
        {
            mAnimatior.SetInteger("state", 1);
            mAnimatior.speed = 1;
        }
	}
}
