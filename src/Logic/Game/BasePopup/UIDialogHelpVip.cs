/*
 * Fills a VIP help popup's two lines of text in Start from one in-app item's store price and the
 * player's VIP progress; OK plays a click sound and hides it.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class UIDialogHelpVip : SingletonPopup<UIDialogHelpVip>
{
	public Button btnOk;
	public Text txtContent1;
	public Text txtContent2;

	string skuInapp = "spaceship4sale";

	void Start()
	{
		btnOk.onClick.AddListener(() => { ClickOk(); });

		// Without a store price, a fixed "1$" text is shown instead and "$" is appended to the
		// points figure.
		if (Singleton<InAppManager>.Instance.GetPrice(skuInapp) != null)
		{
			txtContent1.text = LocalizationManager.Instance.GetLocalizedValue("msg_you_will_gain_VP",
				Singleton<InAppManager>.Instance.GetPrice(skuInapp));
			// Points still needed are the current level's cap minus points held, e.g. a cap of 500
			// with 320 held gives 180, toward level vip + 1.
			txtContent2.text = LocalizationManager.Instance.GetLocalizedValue("msg_need_x_vip_point_for_vip",
				Singleton<VipController>.Instance._pointVipMax[ItemManager.vip] - Singleton<VipController>.Instance.vipPoint, ItemManager.vip + 1);
		}
		else
		{
			txtContent1.text = LocalizationManager.Instance.GetLocalizedValue("msg_you_will_gain_VP", "1$");
			txtContent2.text = LocalizationManager.Instance.GetLocalizedValue("msg_need_x_vip_point_for_vip",
				Singleton<VipController>.Instance._pointVipMax[ItemManager.vip] - Singleton<VipController>.Instance.vipPoint + "$", ItemManager.vip + 1);
		}
	}

	public void Show()
	{
		Show(null, true, null);
	}

	void ClickOk()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Hide();
	}
}
