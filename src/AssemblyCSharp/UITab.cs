/*
 * Tab component holding two Image references, one for its active look and one for its inactive
 * look.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITab : MonoBehaviour
{
	public Image activeImage;
	public Image deactiveImage;

	public void OnActive()
	{
	}
}
