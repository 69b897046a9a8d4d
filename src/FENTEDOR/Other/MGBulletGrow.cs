/*
 * Scales the target up linearly over time from its original scale, restarting each time the object
 * is enabled.
 */
using UnityEngine;

using DG.Tweening;

public class MGBulletGrow : MonoBehaviour {
	public Transform target;
	public Vector3 oriScale = Vector3.one;
	public float growRate = 1f;

	float curGrow = 1f;

	void OnEnable()
	{
		target.localScale = oriScale;
		curGrow = 1;
	}

	void Update () {
		// For example, with growRate 1 the scale is 3 times oriScale after 2 seconds.
		curGrow += growRate * Time.deltaTime;
		target.localScale = oriScale * curGrow;
	}
}
