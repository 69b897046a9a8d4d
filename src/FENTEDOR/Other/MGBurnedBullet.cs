/*
 * Keeps a pooled object on its target's position, and despawns it once the target is deactivated.
 */
using UnityEngine;

using DG.Tweening;

public class MGBurnedBullet : MonoBehaviour {
	public Transform target;
	
	// Update is called once per frame
	void Update () {
		if(target!=null)
		{
			if(target.gameObject.activeSelf)
			{
				transform.position = target.position;
			}
			else
			{
				target = null;
				PoolUtils.Despawn(transform);
			}
		}
	}
}
