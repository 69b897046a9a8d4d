/*
 * Spins the object about its local z axis at speedRoll degrees per second, starting from its
 * current rotation each time it is enabled.
 */
using UnityEngine;

public class RollObject : MonoBehaviour
{
	private bool roll;

	private Vector3 tmp;

	public float speedRoll;

	private Transform mTransform;

	private void Awake()
	{
		mTransform = base.transform;
	}

	private void OnEnable()
	{
		roll = true;
		tmp = base.transform.localRotation.eulerAngles;
	}

	private void Update()
	{
		if (roll)
		{
			tmp.z += Time.deltaTime * speedRoll;
			mTransform.localRotation = Quaternion.Euler(tmp);
		}
	}
}
