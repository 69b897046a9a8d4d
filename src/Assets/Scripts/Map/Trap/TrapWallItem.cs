/*
 * Pooled moving wall: each cycle shows the thunder line for 3 seconds, hides it, tweens the wall
 * to a random height and waits 3 more seconds. After the third cycle it spawns two explosions at
 * the die points and despawns itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TrapWallItem : MonoBehaviour
{
	public Transform posDie1;
	public Transform posDie2;
	public GameObject thunderLine;
	public LineRenderer lrThunder;

	WaitForSeconds waitHide;

	float posNewY;

	Transform mTrans;

	int countActive;

	void Awake ()
	{
		waitHide = new WaitForSeconds (3f);
		mTrans = gameObject.transform;
	}

	void OnEnable ()
	{
		// Reset here because a pooled object is re-enabled with its old count.
		countActive = 0;
		StartCoroutine (WaitActiveThunder ());
	}

	IEnumerator WaitActiveThunder ()
	{	
		// A line with zero positions draws nothing, so the count switches between 2 and 0 along
		// with the line's visibility.
		lrThunder.positionCount = 2;
		countActive++;
		thunderLine.SetActive (true);

		yield return waitHide;
		thunderLine.SetActive (false);
		lrThunder.positionCount = 0;

		posNewY = Random.Range (-5f, 2.5f);

		mTrans.DOMoveY (posNewY, 1f);

		yield return waitHide;

		if (countActive < 3) {
			// Each cycle starts a fresh coroutine; with the count reset on enable, three cycles
			// run, about 18 seconds in all.
			StartCoroutine (WaitActiveThunder ());
		} else {
			PoolUtils.Spawn ("ExplosionSpecial", posDie1.position, Quaternion.identity);
			PoolUtils.Spawn ("ExplosionSpecial", posDie2.position, Quaternion.identity);
			PoolUtils.Despawn (mTrans, true);
		}
	}
}
