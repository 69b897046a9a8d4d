/*
 * Shows one offer that trades event coins for a reward. review decides whether the offer looks
 * unaffordable, already taken or already owned. ClickExchange checks the stored event-coin
 * balance, asks for confirmation and grants the reward chosen by task. It then calls exchange,
 * which deducts acoinexchange and reloads the manager with the new balance. The cost also keys the
 * per-event PackEvent flag that marks the offer as taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeAward : MonoBehaviour {
	public Text AcoinExchange;
	/// <summary>
	/// Cost in event coins: shown in AcoinExchange, and also the key for the PackEvent flag and the
	/// owned-item checks in review.
	/// </summary>
	public int acoinexchange;
	public int currentAcoin;
	public GameObject deactive;
	public GameObject exchageDone;
	public Manager manager;
	public int task;
	// Use this for initialization
	void Start () {
		AcoinExchange.text = acoinexchange.ToString();
	}

	private void OnEnable()
	{
		AcoinExchange.text = acoinexchange.ToString();
	}

	public void exchange()
	{
		// Deducts from the currentAcoin field rather than the stored balance, so that field must
		// hold the current balance before this runs; for example, 8000 - 6000 stores 2000.
		int newcoin = currentAcoin - acoinexchange;
		DecodeData.Set("coin" + GAMESTATE.nameEvent, newcoin);
		Debug.Log(newcoin);
		manager.reload(newcoin);
    }
	public void review()
	{
		// An offer not yet taken shows the deactive overlay when it is unaffordable, such as
		// currentAcoin 5000 against a cost of 6000. A taken offer swaps to exchageDone and hides
		// itself.
		if (PlayerPrefs.GetInt("PackEvent" + GAMESTATE.nameEvent + acoinexchange, 0) == 0)
		{
			if (currentAcoin < acoinexchange)
			{
				deactive.SetActive(true);

			}
			else
			{
				deactive.SetActive(false);

			}
		}
		else
		{
			exchageDone.SetActive(true);
			gameObject.SetActive(false);
		}
		// Apart from the flag, offers at these costs also count as done when the matching item is
		// already held at or above the listed amount.
		switch (acoinexchange)
		{
			case 6000:
				if(DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) >= 2)
                {
					exchageDone.SetActive(true);
					gameObject.SetActive(false);
				}
				break;
			case 12000:
				if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) >= 2)
				{
					exchageDone.SetActive(true);
					gameObject.SetActive(false);
				}
				break;
			case 30000:
				if (DecodeData.Get(GAMESTATE.ITEM_BOMB_THUNDER, 0) == 1)
				{
					MGDebug.Log(DevId.Quarelix, "ITEM_BOMB_THUNDER");
					exchageDone.SetActive(true);
					gameObject.SetActive(false);
				}
				break;
			case 50000:
				if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 4)
				{
					exchageDone.SetActive(true);
					gameObject.SetActive(false);
				}
				break;
			case 70000:
				if (DecodeData.Get(GAMESTATE.SKIN + "92", 0) == 1)
				{
					exchageDone.SetActive(true);
					gameObject.SetActive(false);
				}
				break;
		}
	}

	public void ClickExchange()
    {
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

		// With too few stored event coins, the click only plays the sound.
		if (DecodeData.Get("coin" + GAMESTATE.nameEvent, 0) >= acoinexchange)
        {
			ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item), () => {
				Singleton<AnalysticManager>.Instance.CollectAwardEvent(task);
				// Task 8 marks the offer taken only when the event level (default 1) is above 10,
				// so a locked task 8 offer can be tried again.
				if (task != 8|| (task == 8 && DecodeData.Get("Level" + GAMESTATE.nameEvent, 1)>10))
				{
					PlayerPrefs.SetInt("PackEvent" + GAMESTATE.nameEvent + acoinexchange, 1);
				}
				switch (task)
				{
					case 1:
                        Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.Event);
                        ItemManager.numPower += 1;
						Singleton<ItemManager>.Instance.UpdateNumPower(false);
						exchange();
						// ShowItem pairs the arrays by index: each id in the first array is shown
						// with the amount at the same position in the second.
						UIRewardAll.instance.ShowItem(new int[2] { 1, 3 }, new int[2] { 1000, 1 });
						break;
					case 2:
                        Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.Event);
						ItemManager.numBoom += 2;
						Singleton<ItemManager>.Instance.UpdateNumBoom(false);
						exchange();
						UIRewardAll.instance.ShowItem(new int[2] { 2, 33 }, new int[2] { 2, 2 });
						break;
					case 3:
                        Singleton<GoldInapp>.Instance.UpdateGold(4000, CollectGold.Event);
						ItemManager.numShield += 3;
						Singleton<ItemManager>.Instance.UpdateNumShield(false);
						exchange();
						UIRewardAll.instance.ShowItem(new int[2] { 1, 5 }, new int[2] { 4000, 3 });
						break;
					case 4:
                        Singleton<GoldInapp>.Instance.UpdateCrystal(5, CollectCrystal.Event);
						ItemManager.numLife += 5;
						Singleton<ItemManager>.Instance.UpdateNumLife(false);
						exchange();
						UIRewardAll.instance.ShowItem(new int[2] { 2, 6 }, new int[2] { 5, 5 });
						break;
					case 5:
                        Singleton<GoldInapp>.Instance.UpdateGold(10000, CollectGold.Event);
						Singleton<GoldInapp>.Instance.UpdateCrystal(10, CollectCrystal.Event);
						exchange();
						UIRewardAll.instance.ShowItem(new int[2] { 2, 1 }, new int[2] { 10, 10000 });
						break;
					case 6:

                        DecodeData.Set(GAMESTATE.CARD_BOMB_DAME, 2);
						exchange();
						UIRewardAll.instance.ShowItem(new int[1] { 44 }, new int[1] {  0 });
						break;
					case 7:

                        DecodeData.Set(GAMESTATE.CARD_SLOW_ENEMY, 2);
						exchange();
						UIRewardAll.instance.ShowItem(new int[1] { 45 }, new int[1] {  0 });
						break;
					case 8:
						// Below event level 11, nothing is granted or deducted; only the message
						// appears.
						if(DecodeData.Get("Level" + GAMESTATE.nameEvent, 1) > 10)
						{
							DecodeData.Set(GAMESTATE.ITEM_BOMB_THUNDER, 1);
							exchange();
							UIRewardAll.instance.ShowItem(new int[1] { 47 }, new int[1] {  0 });
						}
						else
						{
							ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show("Thunder Bomb require defeat boss level 10 to UNLOCK");
						}
						break;
					case 9:

						DecodeData.Set(GAMESTATE.CARD_POWER, 4);
						exchange();
						UIRewardAll.instance.ShowItem(new int[1] { 46 }, new int[1] {  0 });
						break;
					case 10:

                        // Task 10 confirms with a localized done dialog instead of the reward
                        // panel.
                        DecodeData.Set(GAMESTATE.SKIN + "92", 1);
						ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done));
						exchange();
						break;
				}
			});
		}
	}
}
