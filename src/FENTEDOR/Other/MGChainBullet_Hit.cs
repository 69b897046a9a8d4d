/*
 * A pooled impact effect that follows its target and despawns once its particle system stops
 * playing.
 */
using UnityEngine;

using DG.Tweening;

public class MGChainBullet_Hit : MonoBehaviour {
	public ParticleSystem ps;
	public Transform target;
	
	// Update is called once per frame
	void Update () {
		if(!ps.isPlaying)
		{
			PoolUtils.Despawn(transform);
		}

		if(target!=null && target.transform.position != transform.position)
		{
			transform.position = target.transform.position;
		}
	}
}
