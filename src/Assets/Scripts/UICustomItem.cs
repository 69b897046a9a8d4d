/*
 * Popup that shows the selected spaceship before play. Show records the mode and draws the start
 * ship. ClickSpaceship opens the ship chooser. PlayCampaign hides the popup and then loads the
 * loading scene for that mode.
 */
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UICustomItem : SingletonPopup<UICustomItem>
{
	public Image imgSpaceship;
	public List<Sprite> listSpaceship;
	public GameObject fxSelectSpaceship;
	public bool isEndless;

	public void Show(bool endless)
	{
		isEndless = endless;
		ChangeImageSpaceship(ItemManager.startShip);
		Show(null, true, null);
	}

	public void ChangeImageSpaceship(int index, bool isSelect = false)
	{
		// An index outside listSpaceship keeps the current sprite, but the select effect is still
		// switched. Show passes no flag, which hides the effect.
		if (index >= 0 && index < listSpaceship.Count)
		{
			imgSpaceship.sprite = listSpaceship[index];
		}
		fxSelectSpaceship.SetActive(isSelect);
	}

	public void ClickSpaceship()
	{
		ABIPlugins.SingletonPopup<UIChooseSpaceship>.Instance.Show();
	}

	public void PlayCampaign()
	{
		Hide(() =>
		{
			Singleton<WaitScene>.Instance.LoadScene(isEndless ? "LoadingEndLess" : "Loading");
		});
	}
}
