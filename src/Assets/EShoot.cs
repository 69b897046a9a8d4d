/*
 * A MonoBehaviour that has only an empty constructor, with no fields or behavior.
 */
using UnityEngine;

public class EShoot : MonoBehaviour
{
	public EShoot()
	{
	}
}
