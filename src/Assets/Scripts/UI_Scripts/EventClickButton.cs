/*
 * Re-raises the click of a Button on the same object as the OnClickButton event; Click does
 * nothing when no handler is subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventClickButton : MonoBehaviour
{
	public delegate void ClickButton();

	public event ClickButton OnClickButton;

	void Awake()
	{
		Button button = GetComponent<Button>();
		if (button != null)
		{
			button.onClick.AddListener(Click);
		}
	}

	public void Click()
	{
		if (OnClickButton != null)
		{
			OnClickButton();
		}
	}
}
