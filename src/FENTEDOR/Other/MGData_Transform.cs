/*
 * A serializable snapshot of a Transform's local and world position, rotation and scale, captured
 * with GetData and reapplied with SetData.
 */
using UnityEngine;
using System;

using DG.Tweening;

[Serializable]
public class MGData_Transform {
	public Vector3 localPosition;
	public Quaternion localRotation;
	public Vector3 localScale;

	public Vector3 position;
	public Quaternion rotation;
	public Vector3 lossyScale;

	public MGData_Transform(Transform fromTransform)
	{
		GetData(fromTransform);
	}

	/// <summary>
	/// All fields keep their default values until GetData is called.
	/// </summary>
	public MGData_Transform()
	{
	}

	public void GetData(Transform fromTransform)
	{
		localPosition = fromTransform.localPosition;
		localRotation = fromTransform.localRotation;
		localScale = fromTransform.localScale;

		position = fromTransform.position;
		rotation = fromTransform.rotation;
		lossyScale = fromTransform.lossyScale;
	}

	/// <summary>
	/// When isLocal is false, world position and rotation are restored but local scale is still
	/// used, because lossyScale can't be assigned.
	/// </summary>
	public void SetData(Transform toTransform, bool isLocal = true)
	{
		if(isLocal)
		{
			toTransform.localPosition = localPosition;
			toTransform.localRotation = localRotation;
			toTransform.localScale = localScale;
		}
		else
		{
			toTransform.position = position;
			toTransform.rotation = rotation;
			toTransform.localScale = localScale;
		}
	}
}
