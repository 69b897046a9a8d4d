/*
 * Each call to Active spawns one to three TrapWallThunder impacts at x 0, staggered in time and
 * stepping down in y.
 */
using UnityEngine;
using System.Collections;

public class TrapWallArena : MonoBehaviour
{
	float randomTime;
	int posY;

	float nextPos;
	float nextTime;

	public void Active ()
	{
		int amount = Random.Range (1, 4);
		posY = Random.Range (-2, 4);

		nextTime = 0;

		// Each coroutine runs up to its first yield inside StartCoroutine, so the shared nextTime
		// and posY advance in loop order. For example, posY 2 with delays 1.5 and 2 gives walls at
		// y 1 after 1.5 s and at y 0 after 3.5 s.
		for (int i = 0; i < amount; i++) {
			StartCoroutine (WaitSpawn (i));
		}
	}

	IEnumerator WaitSpawn (int index)
	{
		randomTime = Random.Range (1f, 3f);
		nextTime += randomTime;
		posY--;
		Vector3 posRandom = new Vector3 (0, posY, 0);
		yield return new WaitForSeconds (nextTime);

		BulletController.SpawnImpact ("TrapWallThunder", posRandom, Quaternion.identity, ImpactType.BulletImpact);
	}
}
