/*
 * Deactivates its GameObject timeHide seconds after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectAutoHide : MonoBehaviour
{
	public float timeHide;
	WaitForSeconds timeWait;

	void Awake ()
	{
		// The wait is built once here, so changing timeHide after Awake has no effect.
		timeWait = new WaitForSeconds (timeHide);
	}

	void OnEnable ()
	{
		StartCoroutine (WaitHide ());
	}

	IEnumerator WaitHide ()
	{
		yield return timeWait;
		gameObject.SetActive (false);
	}
}
