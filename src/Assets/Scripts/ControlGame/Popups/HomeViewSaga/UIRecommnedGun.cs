/*
 * Shows a popup that recommends a ship, a card or a ship skin, and sends the player to the
 * matching scene. Show stores the recommendation type and picks the message text. Start then wires
 * the two buttons and fills the ship, card or skin panel from that stored type. The card and skin
 * pickers draw at random and record their choice in ItemManager static fields. Upgrade hides this
 * popup, and when needed the custom-item popup, before loading a scene; Close clears the ship
 * recommendation and may start the campaign.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using ABIPlugins;

public class UIRecommnedGun : SingletonPopup<UIRecommnedGun>
{
	public Button btnUpgrade;

	public Button btnClose;

	public Text txtName;

	public Text txtContent;

	[Header("Ship")]
	public Image iconShip;

	/// <summary>
	/// Indexed by ItemManager.shipRecommend minus one, so ship number 1 is element 0.
	/// </summary>
	public GameObject[] objShips;

	public List<Sprite> listIconShip;

	[Header("Card")]
	public GameObject recommendCard;

	public Image imgBorderCard;

	public Image iconCard;

	/// <summary>
	/// Border sprites indexed by a card's saved level; CheckRecommendCard only indexes it with
	/// levels 0 to 3.
	/// </summary>
	public List<Sprite> listBorderCard;

	/// <summary>
	/// Card icons indexed by the drawn card number 0 to 9, in the same order as the cases in
	/// CheckRecommendCard.
	/// </summary>
	public List<Sprite> listCard;

	[Header("Skin")]
	public GameObject recommendSkin;

	public Image iconSkin;

	/// <summary>
	/// Each skinShipN list is indexed by skin number minus one, so skin 1 of ship 1 is
	/// skinShip1[0].
	/// </summary>
	public List<Sprite> skinShip1;

	public List<Sprite> skinShip2;

	public List<Sprite> skinShip3;

	public List<Sprite> skinShip4;

	public List<Sprite> skinShip5;

	public List<Sprite> skinShip6;

	public List<Sprite> skinShip7;

	public List<Sprite> skinShip8;

	public List<Sprite> skinShip9;

	/// <summary>
	/// Set by Show and read by Start and by the Upgrade callback, to choose both the panel and the
	/// scene to load.
	/// </summary>
	private TypeRecommend typeRecommend;

	/// <summary>
	/// Start reads typeRecommend, so Show has to set it before this runs; as a Unity Start it runs
	/// once per object, so the listeners are added only once.
	/// </summary>
	private void Start()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START, false);
		btnUpgrade.onClick.AddListener(ClickUpgrade);
		btnClose.onClick.AddListener(ClickClose);
		switch (typeRecommend)
		{
		case TypeRecommend.SHIP:
			// Requires shipRecommend to be at least 1, since it is used 1-based.
			objShips[ItemManager.shipRecommend - 1].SetActive(true);
			// Only ships 4 to 10 get a localized name; for lower numbers txtName keeps whatever
			// text it already had.
			switch (ItemManager.shipRecommend)
			{
			case 4:
				txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_ship4_skin0");
				break;
			case 5:
				txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_ship5_skin0");
				break;
			case 6:
				txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_ship6_skin0");
				break;
			case 7:
				txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_ship7_skin0");
				break;
			case 8:
				txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_ship8_skin0");
				break;
			case 9:
				txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_ship9_skin0");
				break;
			case 10:
				txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_ship10_skin0");
				break;
			}
			break;
		case TypeRecommend.CARD:
			recommendCard.SetActive(true);
			CheckRecommendCard();
			break;
		case TypeRecommend.SKIN:
			recommendSkin.SetActive(true);
			CheckRecommendSkin();
			break;
		}
	}

	public void Show(TypeRecommend type)
	{
		// Stored before the base Show so that Start sees the chosen type.
		typeRecommend = type;
		// When UIGameplay.instance is set, the text uses the try-now key; otherwise it uses the
		// level-recommendation message.
		if (UIGameplay.instance != null)
		{
			txtContent.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_try_now);
		}
		else
		{
			txtContent.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_recommend_for_this_level);
		}
		Show(null, true, null);
	}

	private void CheckRecommendCard()
	{
		// Draws a card number 0 to 9, since Random.Range with int arguments excludes the upper
		// bound. Each case reads that card's saved level; below 4 it picks the border for that
		// level, otherwise the method calls itself to draw again and returns so the rest of this
		// call is skipped.
		int cardIndex = UnityEngine.Random.Range(0, 10);
		switch (cardIndex)
		{
		case 0:
			if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 1:
			// This card reads its level with a default of 1 rather than 0, so with nothing saved
			// its border is listBorderCard[1].
			if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 1) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 1)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 2:
			if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 3:
			if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_POWER, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 4:
			if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 5:
			if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 6:
			if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 7:
			if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 8:
			if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		case 9:
			if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) < 4)
			{
				imgBorderCard.sprite = listBorderCard[DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0)];
			}
			else
			{
				CheckRecommendCard();
				return;
			}
			break;
		}
		// Only reached with a card below level 4; the number is kept in ItemManager.cardRecommend
		// for other code to read.
		iconCard.sprite = listCard[cardIndex];
		txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_unlock);
		ItemManager.cardRecommend = cardIndex;
	}

	private void CheckRecommendSkin()
	{
		// Draws a ship 1 to 10 and takes its first skin, counting from 1, whose saved value is 0;
		// ship 1 checks three skins, ships 3 and 9 one, the rest two. The key is GAMESTATE.SKIN
		// followed by ship and skin numbers, so ship 4 skin 2 appends "42".
		int shipIndex = UnityEngine.Random.Range(1, 11);
		int skinIndex = 0;
		switch (shipIndex)
		{
		case 1:
			for (int i = 1; i < 4; i++)
			{
				if (DecodeData.Get(GAMESTATE.SKIN + 1.ToString() + i, 0) == 0)
				{
					iconSkin.sprite = skinShip1[i - 1];
					skinIndex = i;
					break;
				}
			}
			break;
		case 2:
			for (int j = 1; j < 3; j++)
			{
				if (DecodeData.Get(GAMESTATE.SKIN + 2.ToString() + j, 0) == 0)
				{
					iconSkin.sprite = skinShip2[j - 1];
					skinIndex = j;
					break;
				}
			}
			break;
		case 3:
			if (DecodeData.Get(GAMESTATE.SKIN + 3.ToString() + 1, 0) == 0)
			{
				iconSkin.sprite = skinShip3[0];
				skinIndex = 1;
			}
			break;
		case 4:
			for (int k = 1; k < 3; k++)
			{
				if (DecodeData.Get(GAMESTATE.SKIN + 4.ToString() + k, 0) == 0)
				{
					iconSkin.sprite = skinShip4[k - 1];
					skinIndex = k;
					break;
				}
			}
			break;
		case 5:
			for (int l = 1; l < 3; l++)
			{
				if (DecodeData.Get(GAMESTATE.SKIN + 5.ToString() + l, 0) == 0)
				{
					iconSkin.sprite = skinShip5[l - 1];
					skinIndex = l;
					break;
				}
			}
			break;
		case 6:
			for (int m = 1; m < 3; m++)
			{
				if (DecodeData.Get(GAMESTATE.SKIN + 6.ToString() + m, 0) == 0)
				{
					iconSkin.sprite = skinShip6[m - 1];
					skinIndex = m;
					break;
				}
			}
			break;
		case 7:
			for (int n = 1; n < 3; n++)
			{
				if (DecodeData.Get(GAMESTATE.SKIN + 7.ToString() + n, 0) == 0)
				{
					iconSkin.sprite = skinShip7[n - 1];
					skinIndex = n;
					break;
				}
			}
			break;
		case 8:
			for (int index = 1; index < 3; index++)
			{
				if (DecodeData.Get(GAMESTATE.SKIN + 8.ToString() + index, 0) == 0)
				{
					iconSkin.sprite = skinShip8[index - 1];
					skinIndex = index;
					break;
				}
			}
			break;
		case 9:
			if (DecodeData.Get(GAMESTATE.SKIN + 9.ToString() + 1, 0) == 0)
			{
				iconSkin.sprite = skinShip9[0];
				skinIndex = 1;
			}
			break;
		}
		// skinIndex stays 0 when every checked skin of the drawn ship is nonzero, or when the draw
		// is 10, which has no case; either way the method draws again.
		if (skinIndex == 0)
		{
			CheckRecommendSkin();
			return;
		}
		// Both values are 1-based and are left in ItemManager's static fields.
		ItemManager.shipTryNow = shipIndex;
		ItemManager.skinTryNow = skinIndex;
		txtName.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_unlock);
	}

	private void ClickUpgrade()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		// These are set before hiding, so they are already in place when the next scene loads.
		ItemManager.isBackSelectLV = true;
		ItemManager.levelShowRecommend = GameManager.levelScene;
		Hide(delegate
		{
			// When isRecommendShowFirst is false, UICustomItem is hidden first and the scene loads
			// in its hide callback; otherwise the scene loads at once. SHIP and SKIN both go to
			// Upgrade, CARD to Card.
			if (!ItemManager.isRecommendShowFirst)
			{
				SingletonPopup<UICustomItem>.Instance.Hide(delegate
				{
					switch (typeRecommend)
					{
					case TypeRecommend.SHIP:
						Singleton<WaitScene>.Instance.LoadScene("Upgrade");
						break;
					case TypeRecommend.CARD:
						Singleton<WaitScene>.Instance.LoadScene("Card");
						break;
					case TypeRecommend.SKIN:
						Singleton<WaitScene>.Instance.LoadScene("Upgrade");
						break;
					}
				});
			}
			else
			{
				switch (typeRecommend)
				{
				case TypeRecommend.SHIP:
					Singleton<WaitScene>.Instance.LoadScene("Upgrade");
					break;
				case TypeRecommend.CARD:
					Singleton<WaitScene>.Instance.LoadScene("Card");
					break;
				case TypeRecommend.SKIN:
					Singleton<WaitScene>.Instance.LoadScene("Upgrade");
					break;
				}
			}
		});
	}

	public void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Hide(delegate
		{
			// Runs after the hide completes; unless ItemManager.checkDrop is set, the campaign is
			// started through UICustomItem.
			ItemManager.shipRecommend = 0;
			if (!ItemManager.checkDrop)
			{
				SingletonPopup<UICustomItem>.Instance.PlayCampaign();
			}
		});
	}
}
