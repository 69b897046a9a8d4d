/*
 * Pooled totem trap: each time it is enabled, its collider stays off for 4 seconds and on for 15.
 * It then spawns the FxEnemyTele impact at its position and despawns itself, while its wing spins
 * in Update.
 */
using UnityEngine;
using System.Collections;

public class TrapTotemItem : MonoBehaviour
{
	public BoxCollider2D boxCollider;
	public Transform wing;

	Vector3 rot;
	Transform mTrans;

	void Awake ()
	{
		rot.Set (0, 0, -10);
		mTrans = gameObject.transform;
	}

	void OnEnable ()
	{
		StartCoroutine (WaitActiveBox ());
	}

	IEnumerator WaitActiveBox ()
	{
		boxCollider.enabled = false;

		yield return new WaitForSeconds (4f);

		boxCollider.enabled = true;

		yield return new WaitForSeconds (15f);

		BulletController.SpawnImpact ("FxEnemyTele", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
		PoolUtils.Despawn (mTrans, false);
	}

	void Update ()
	{
		// Adds -10 degrees around Z every frame, so the spin speed follows the frame rate.
		wing.localEulerAngles += rot;
	}
}
