/*
 * Shows a timed popup with a lucky reward icon and amount, reached through the static instance set
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShipTalk : MonoBehaviour
{
	public static UIShipTalk instance;

	[Header("ShipTalk")]
	public GameObject popupTalk;

	public Text txtValueLucky;

	public Image imgIconLucky;

	public Sprite[] sprLucky;


	private void Awake()
	{
		instance = this;
	}

	public void ShowTalk(int indexLucky,int valueLucky)
	{
		popupTalk.SetActive(true);
		// An amount of 1 shows as x1 and others use group separators; the popup hides itself after
		// 3 seconds through Invoke.
		if(valueLucky == 1)
		{
			txtValueLucky.text = "x" +  valueLucky.ToString();
		}
		else
		{
			txtValueLucky.text =  valueLucky.ToString("n0");
		}
		imgIconLucky.sprite = sprLucky[indexLucky];
		Invoke("HidePopupTalk",3);
	}

	private void HidePopupTalk()
	{
		popupTalk.SetActive(false);
	}
}
