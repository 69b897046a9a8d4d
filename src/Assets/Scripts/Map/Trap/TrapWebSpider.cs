/*
 * Each call to Active schedules one or two Bull_StickyBomb impacts at random points with
 * cumulative delays. Each impact is preceded by a 1.5-second marker from noti shown at that spot.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class TrapWebSpider : MonoBehaviour
{
	public GameObject[] noti;

	WaitForSeconds waitNoti;

	float randomTime;
	float nextTime;

	void Awake ()
	{
		waitNoti = new WaitForSeconds (1.5f);
	}

	public void Active ()
	{
		// Integer Range excludes its max, so amount is 1 or 2, and noti needs at least two
		// entries.
		int amount = UnityEngine.Random.Range (1, 3);

		nextTime = 0;

		for (int i = 0; i < amount; i++) {
			StartCoroutine (WaitSpawn (i));
		}		
	}

	IEnumerator WaitSpawn (int index)
	{
		randomTime = UnityEngine.Random.Range (0.5f, 2f);
		// nextTime is shared and the coroutines reach this line in loop order, so delays add up: 1
		// s, then 1 s + 0.8 s = 1.8 s.
		nextTime += randomTime;
		Vector3 posRandom = new Vector3 (UnityEngine.Random.Range (-3f, 3f), UnityEngine.Random.Range (-5f, 0f), 0);

		yield return new WaitForSeconds (nextTime);

		noti [index].transform.position = posRandom;

		noti [index].SetActive (true);
		yield return waitNoti;
		noti [index].SetActive (false);

		BulletController.SpawnImpact ("Bull_StickyBomb", posRandom, Quaternion.identity, ImpactType.BulletImpact);
	}
}
