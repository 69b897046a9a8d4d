/*
 * Drives a card menu in which each card index picks a panel in listCard and a marker in listSelect
 * and sets the scroll position. UpdateColor refreshes ten ImageChange entries from saved card
 * values. Start applies ItemManager.cardRecommend once and then clears it. The remaining handlers
 * play a click sound and then open the in-app dialog, start the clan flow, or load the Vip scene.
 */
using ABIPlugins;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CardManager : Singleton<CardManager>
{
	public RectTransform rectScrollCard;

	public GameObject[] listCard;

	public ImageChange[] changeList;

	public GameObject[] listSelect;

	private Tween twnCardMenu;

	public ScrollRect srCardMenu;

	/// <summary>
	/// Tweens the scroll view's horizontal position to index times 0.1125 over 0.3 seconds, after
	/// killing any tween still running; for example, index 4 gives 0.45 and index 8 gives 0.9.
	/// </summary>
	public void SetCardMenuPos(int index)
	{
		if (twnCardMenu != null && twnCardMenu.IsActive())
		{
			twnCardMenu.Kill();
		}
		twnCardMenu = DOTween.To(() => srCardMenu.horizontalNormalizedPosition, delegate(float x)
		{
			srCardMenu.horizontalNormalizedPosition = x;
		}, (float)index * 0.1125f, 0.3f);
	}

	private void Start()
	{
		UpdateColor();
		Debug.Log("ItemManager.cardRecommend:" + ItemManager.cardRecommend);
		// A value of 0 counts as no recommendation, so card 0 is never preselected here; resetting
		// it to 0 stops the selection from being applied again on the next Start.
		if (ItemManager.cardRecommend != 0)
		{
			OnLickCard(ItemManager.cardRecommend);
			SetCardMenuPos(ItemManager.cardRecommend);
			ItemManager.cardRecommend = 0;
		}
		SoundManager.instance.PlayMenuMusicBg();
		if (ItemManager.isIpad)
		{
			// On iPad the card scroll area is resized to 960 by 292.6.
			rectScrollCard.sizeDelta = new Vector2(960f, 292.6f);
		}
	}

	public void UpdateColor()
	{
		// Each changeList slot is fed a fixed saved card value, read with a default of 0, so the
		// order of the changeList array must match these keys.
		changeList[0].ChangeAll(DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0), true);
		changeList[1].ChangeAll(DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0), true);
		changeList[2].ChangeAll(DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0), true);
		changeList[3].ChangeAll(DecodeData.Get(GAMESTATE.CARD_POWER, 0), true);
		changeList[4].ChangeAll(DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0), true);
		changeList[5].ChangeAll(DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0), true);
		changeList[6].ChangeAll(DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0), true);
		changeList[7].ChangeAll(DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0), true);
		changeList[8].ChangeAll(DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0), true);
		changeList[9].ChangeAll(DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0), true);
	}

	public void OnLickCard(int index)
	{
		// Indices above 9 show a coming-soon dialog and leave the current selection unchanged.
		if (index > 9)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_coming_soon), null, null, string.Empty);
			return;
		}
		SetCardMenuPos(index);
		// Hiding every panel and marker first leaves exactly the chosen card's panel and marker
		// visible.
		DeactiveAll();
		listCard[index].SetActive(value: true);
		listSelect[index].SetActive(value: true);
	}

	private void DeactiveAll()
	{
		GameObject[] array = listCard;
		foreach (GameObject gameObject in array)
		{
			gameObject.SetActive(value: false);
		}
		GameObject[] array2 = listSelect;
		foreach (GameObject gameObject2 in array2)
		{
			gameObject2.SetActive(value: false);
		}
	}

	public void ClickForDetail()
	{
		global::Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		SingletonPopup<DialogInapp>.Instance.Show(3, istab: true);
	}

	public void ClickGoClan()
	{
		global::Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		// The clan flow needs the isClan switch, then a saved LEVEL of at least 20 (missing counts
		// as 0), then a saved currentID; without an ID the name input popup opens instead.
		if (GAMESTATE.isClan)
		{
			if (DecodeData.Get(GAMESTATE.LEVEL, 0) < 20)
			{
				SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 20, null), null, null, "Clan");
			}
			else if (!string.IsNullOrEmpty(PlayerPrefs.GetString("currentID")))
			{
				// The saved ID and name are copied into GAMESTATE before the chat is disconnected
				// and the clan starts.
				GAMESTATE.user_id = PlayerPrefs.GetString("currentID");
				GAMESTATE.name = PlayerPrefs.GetString("NameUser", string.Empty);
				ChatHandler.Instance.Disconnected();
				global::Singleton<DungRequestBehaviour>.Instance.InitClan();
			}
			else
			{
				SingletonPopup<UIInputName>.Instance.Show(null);
			}
		}
		else
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_coming_soon), null, null, string.Empty);
		}
	}

	public void ClickGoVip()
	{
		global::Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Singleton<WaitScene>.Instance.LoadScene("Vip");
	}
}
