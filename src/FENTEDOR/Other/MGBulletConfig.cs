/*
 * Holds per-type bullet scales, sprites and colliders on a prefab that is loaded from Resources on
 * first access and kept across scene loads.
 */
using UnityEngine;
using System;

using DG.Tweening;

/// <summary>
/// Wraps a float array so that a jagged array can be serialized in the inspector.
/// </summary>
[Serializable]
public class FloatArray
{
	public float[] array;
}

public class MGBulletConfig : MonoBehaviour 
{
	[Tooltip("Bullet visual scale based on type (level).")]
	public FloatArray[] typeScale;
	public Sprite[] imageBull;
	public Sprite[] imageBullMini;

	public Collider2D[] coll;

	public static MGBulletConfig _instance;
	public static MGBulletConfig instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = Resources.Load<GameObject>("FENTEDOR/MGBulletConfig").GetComponent<MGBulletConfig>();
				_instance.gameObject.name = "MGBulletConfig";
			}
			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}


}
