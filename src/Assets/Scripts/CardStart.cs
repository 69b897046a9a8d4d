/*
 * Once the saved level reaches 12, sets the persistent ActiveCard flag; while that flag is 1,
 * objCard is shown on every Start.
 */
using UnityEngine;

public class CardStart : Singleton<CardStart>
{
	public GameObject objCard;

	private void Start()
	{
		if (DecodeData.Get(GAMESTATE.LEVEL, 1) >= 12 && PlayerPrefs.GetInt("ActiveCard", 0) == 0)
		{
			ActiveCard();
		}
		if (PlayerPrefs.GetInt("ActiveCard", 0) == 1)
		{
			objCard.SetActive(value: true);
		}
	}

	public void ActiveCard()
	{
		PlayerPrefs.SetInt("ActiveCard", 1);
		objCard.SetActive(value: true);
	}
}
