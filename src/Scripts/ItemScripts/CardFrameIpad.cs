/*
 * When ItemManager.isIpad is set, Start gives both backgrounds fixed larger sizes and scales the
 * card by 1.2 in x and y.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardFrameIpad : MonoBehaviour
{
	public RectTransform bgLeft;
	public RectTransform bgRight;
	public RectTransform card;

	void Start ()
	{
		if (ItemManager.isIpad) {
			bgLeft.sizeDelta = new Vector2 (250f, 210f);
			bgRight.sizeDelta = new Vector2 (678f, 210f);
			card.localScale = new Vector3 (1.2f, 1.2f, 1f);
		}
	}
}
