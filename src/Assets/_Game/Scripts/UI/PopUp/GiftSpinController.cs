/*
 * Shows the gift object at the given index with a message and hides all the others; an
 * out-of-range index hides them all. Clicking the object hides it.
 */
using UnityEngine;

public class GiftSpinController : MonoBehaviour
{
	public GameObject[] listGift;

	public TextMesh txtMessage;

	public void Show(int index, string message)
	{
		SetGift(index, message);
	}

	public void ShowFailed(int index, string message)
	{
		SetGift(index, message);
	}

	private void SetGift(int index, string message)
	{
		for (int i = 0; i < listGift.Length; i++)
		{
			listGift[i].SetActive(i == index);
		}
		txtMessage.text = message;
	}

	public void OnMouseUpAsButton()
	{
		gameObject.SetActive(false);
	}
}
