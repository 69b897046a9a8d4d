/*
 * Shows ten clan point reward tiers, with thresholds in targetAward, and lets the member claim
 * them one at a time in order. Check draws each slot from ClanHomeManager.checkClaimAccum (the
 * count already claimed) and the member's points. ClaimAccum sends the claim request. On success,
 * CheckClaimAccum asks for the new claim count, stores it, redraws the slots and grants that
 * tier's reward through Collect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ABIPlugins;



public class PopupClanPointReward : PopupClan {
	public List<GameObject> bgSelect;
	public List<GameObject> bgReceived;
	public List<Button> btnReceive;
	public Text txtMyClanPoint;
	/// <summary>
	/// Point thresholds for tiers 1 to 10; index i-1 belongs to tier i.
	/// </summary>
	int[] targetAward = new int[]{1000,2000,5000,10000,20000,30000,40000,50000,70000,90000};



	public void Show()
	{

		this.Check ();
		txtMyClanPoint.text = GAMESTATE.memberInfo.point.ToString("N0");
		base.Show();

	}
	public void ClaimAccum()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
			SingletonPopup<UIWating>.Instance.Show ();
			// The CallBackReQuest overloads are chosen by delegate type: the bool one handles
			// success and the string one shows the error while hiding the waiting popup.
			DungRequestBehaviour.mClaimAccumClan.Request (CallBackReQuest, CallBackReQuest);
		
	}
	public void CheckClaimAccum()
	{
		DungRequestBehaviour.mCheckClaimAccum.Request (CheckClaimAccum);
	}
	/// <summary>
	/// Grants the reward for tier i, 1 to 10. Any other value, including 0 or -1, matches no case
	/// and only reaches the analytics call. Tiers 6 to 10 also add directly to
	/// GAMESTATE.memberInfo.gold.
	/// </summary>
	private void Collect(int i)
	{
		Singleton<AnalysticManager>.Instance.ExchangeRewardClan(i);
		switch (i) {

		case 1:
			Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.ClanReward);
			break;

		case 2:
			Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.ClanReward);
			break;

		case 3:
			Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.ClanReward);
			break;

		case 4:
			{
				Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.ClanReward);
				Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.ClanReward);
				break;
			}
		case 5:
			Singleton<ItemManager>.Instance.AddNormalChest(1,CollectChest.ClanReward);
			break;

		case 6:
			{
				Singleton<GoldInapp>.Instance.UpdateGold(5000, CollectGold.ClanReward);
				GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold+ 50;
				break;
			}
		case 7:
			{
				Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.ClanReward);
				GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold+ 100;
				break;
			}

		case 8:
			{
				GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold+ 200;
				Singleton<ItemManager>.Instance.AddNormalChest(2,CollectChest.ClanReward);


				break;
			}
		case 9:
			{

				Singleton<ItemManager>.Instance.AddEpicChest(1,CollectChest.ClanReward);
				GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold+ 500;

				break;
			}
		case 10:

			{
				Singleton<ItemManager>.Instance.AddEpicChest(2,CollectChest.ClanReward);
				GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold+ 1000;


				break;
			}


		}
	}
	private void Check()
	{
		int count = bgSelect.Count;
		Debug.Log(count + "length");
		Debug.Log(ClanHomeManager.checkClaimAccum + " : ClanHomeManager.checkClaimAccum");
		Debug.Log(GAMESTATE.memberInfo.point + ": Point");
		// Tier i shows as received when i is within the claimed count. It is claimable only when
		// it is the next tier and its threshold is met; otherwise it is blank. Example:
		// checkClaimAccum 2 with 6000 points marks tiers 1–2 received, tier 3 (5000) claimable and
		// tier 4 (10000) blank. The loop runs to bgSelect.Count, so bgReceived, btnReceive and
		// targetAward need at least that many entries.
		for(int i = 1; i< count + 1  ; i ++)
		{
			if (i <=  ClanHomeManager.checkClaimAccum)
			{
				bgReceived[i - 1].SetActive(true);
				bgSelect[i-1].SetActive(false);
				btnReceive[i - 1].onClick.RemoveAllListeners();

			}else if (GAMESTATE.memberInfo.point >=  targetAward[i - 1] && ClanHomeManager.checkClaimAccum == i - 1)
			{
				bgReceived[i - 1].SetActive(false);
				btnReceive[i - 1].onClick.RemoveAllListeners();
				btnReceive[i - 1].onClick.AddListener(ClaimAccum);
				bgSelect[i-1].SetActive(true);
			}else
			{
				bgReceived[i - 1].SetActive(false);
				bgSelect[i-1].SetActive(false);
				btnReceive[i - 1].onClick.RemoveAllListeners();

			}
		
		}
	}
	private void CallBackReQuest(bool result)
	{
		
		        if (result == true)
		{
			CheckClaimAccum ();
		}
	}
	private void CallBackReQuest(string result)
	{

		SingletonPopup<UIWating>.Instance.Hide(result, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue ("clan_txt120"));
	}
	private void CheckClaimAccum(int result)
	{
		
		if (result == -1) 
		{
			// A -1 reply is stored as zero claimed tiers.
			ClanHomeManager.checkClaimAccum = 0;
		} 
		else 
		{
			ClanHomeManager.checkClaimAccum = result;
		}
		this.Check ();
		// Redraws before granting, using the tier number the server returned.
		this.Collect (result);
		SingletonPopup<UIWating>.Instance.Hide (null, string.Empty);

	}
}
