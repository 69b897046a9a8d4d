/*
 * On tall screens, lowers the content's bottom edge by 140 units.
 */
using UnityEngine;

public class SetScrollFor189 : MonoBehaviour
{
	public RectTransform rectContent;

	void Start ()
	{
		float ratio = (float)Screen.height / (float)Screen.width;

		// For example, 2160/1080 = 2.0 qualifies, while 16:9 (1.78) does not.
		if (ratio > 1.8f && ratio < 2.16f)
			MGExtensionMethods.SetBottom (rectContent, rectContent.GetBottom () - 140);
	}
}
