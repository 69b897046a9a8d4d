/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonLeader : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
