/*
 * Drives one VIP reward claim button whose state lives in PlayerPrefs under "CollectVip" plus
 * vipIndex. OnEnable reads that state and ChangeStatusButton shows it by sprite, effect and label;
 * ClickClaim acts only when the state is 1, stores 2, refreshes the button, informs VipController
 * and grants the reward set for vipIndex. Sprites, the claim effect and the next and previous
 * buttons all come from VipController.instance, so that controller must exist before this button
 * is enabled or clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectVip : MonoBehaviour
{
    public Button btnClaim;
    public Text txtClaim;
    /// <summary>
    /// Not public; Awake fills it from the Image on this same GameObject, so that component must be
    /// present.
    /// </summary>
    Image imgClaim;
    /// <summary>
    /// Selects both the PlayerPrefs key and the reward case; vipIndex 3 reads "CollectVip3", and
    /// values outside 1 to 12 match no case in the switch.
    /// </summary>
    public int vipIndex;
    private void Awake()
    {
        imgClaim = gameObject.GetComponent<Image>();
        // Registering in Awake rather than OnEnable adds the listener once instead of on every
        // re-enable.
        btnClaim.onClick.AddListener(ClickClaim);
    }
    private void OnEnable()
    {
        // A missing key reads as 0, the first state.
        ChangeStatusButton(PlayerPrefs.GetInt("CollectVip" + vipIndex, 0));
    }
    /// <summary>
    /// The stored state doubles as an index into VipController.instance.sprClaim, so it must stay
    /// within that array; only state 1 turns the claim effect on, and 0 or 1 shows the claim label
    /// while 2 or higher shows done.
    /// </summary>
    void ChangeStatusButton(int index)
    {
        Debug.Log(index);
        imgClaim.sprite = VipController.instance.sprClaim[index];
        if(index==1)
        {
            VipController.instance.fxClaim.SetActive(true);
        }
        else
        {
            VipController.instance.fxClaim.SetActive(false);
        }
        if (txtClaim != null)
        {
            if (index < 2)
            {
                txtClaim.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_claim);
            }
            else
            {
                txtClaim.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_done);
            }
        }
    }
    /// <summary>
    /// Not called within this file; it records the card to recommend and clears the home flag
    /// before loading the "Card" scene.
    /// </summary>
    public void ClickGoCard(int indexCard)
    {
        ItemManager.isHome = false;
        ItemManager.cardRecommend = indexCard;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<WaitScene>.Instance.LoadScene("Card");
    }
    void ClickClaim()
    {
        // Only state 1 is claimable; 0 and 2 skip the block entirely, so a second click after
        // claiming does nothing.
        if (PlayerPrefs.GetInt("CollectVip"+vipIndex, 0) == 1)
        {
            // Writing 2 before granting rewards closes the claim, so any later click finds state 2
            // and falls through.
            PlayerPrefs.SetInt("CollectVip"+vipIndex, 2);
            ChangeStatusButton(2);
            VipController.instance.CheckCollectVip(vipIndex);
            // Shows next when the controller's index is below 12 and previous when above 1;
            // neither button is hidden here.
            if (VipController.instance.index < 12)
            {
                VipController.instance.next.gameObject.SetActive(true);
            }
            if (VipController.instance.index > 1)
            {
                VipController.instance.previous.gameObject.SetActive(true);
            }
            Singleton<AnalysticManager>.Instance.VipGet(vipIndex);
            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
            
            // Each case grants currency or items, then hands ids and amounts to UIRewardAll for
            // display; the second array matches the amounts granted, e.g. 1000 for vipIndex 1,
            // with 0 beside card entries.
            switch (vipIndex)
            {
                case 1:
                    Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.VIPreward);
                    // Raises the stored card value to 1 only when it is below 1, so a higher value
                    // already held is never lowered; cases 6, 9, 10, 11 and 12 follow the same
                    // pattern, the last four with a floor of 4.
                    if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) < 1)
                    {
                        DecodeData.Set(GAMESTATE.CARD_SHEILD_TIME, 1);
                    } 
                    UIRewardAll.instance.ShowItem(new int[] { 1, 29 }, new int[] { 1000, 0 });
                    break;
                case 2:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.VIPreward);
                    ItemManager.numPower += 2;
                    Singleton<ItemManager>.Instance.UpdateNumPower();
                    UIRewardAll.instance.ShowItem(new int[] { 2, 3 }, new int[] { 2, 2 });
                    break;
                case 3:
                    Singleton<GoldInapp>.Instance.UpdateGold(4000, CollectGold.VIPreward);
                    ItemManager.numSuper += 2;
                    Singleton<ItemManager>.Instance.UpdateNumSuper();
                    UIRewardAll.instance.ShowItem(new int[] { 1, 4 }, new int[] { 4000, 2 });
                    break;
                case 4:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(5, CollectCrystal.VIPreward);
                    ItemManager.numLife += 5;
                    Singleton<ItemManager>.Instance.UpdateNumLife();
                    UIRewardAll.instance.ShowItem(new int[] { 2, 6 }, new int[] { 5, 5 });
                    break;
                case 5:
                    Singleton<GoldInapp>.Instance.UpdateGold(10000, CollectGold.VIPreward);
                    Singleton<GoldInapp>.Instance.UpdateCrystal(10, CollectCrystal.VIPreward);
                    UIRewardAll.instance.ShowItem(new int[] { 1, 2 }, new int[] { 10000, 10 });
                    break;
                case 6:
                    ItemManager.numShield += 5;
                    Singleton<ItemManager>.Instance.UpdateNumShield();
                    if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 1)
                    {
                        DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, 1);
                    }
                    UIRewardAll.instance.ShowItem(new int[] { 5, 30 }, new int[] { 5, 0 });
                    break;
                case 7:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(30, CollectCrystal.VIPreward);
                    ItemManager.numShield += 10;
                    Singleton<ItemManager>.Instance.UpdateNumShield();
                    UIRewardAll.instance.ShowItem(new int[] { 2, 5 }, new int[] { 30, 10 });
                    break;
                case 8:
                    Singleton<GoldInapp>.Instance.UpdateGold(50000, CollectGold.VIPreward);
                    Singleton<GoldInapp>.Instance.UpdateCrystal(50, CollectCrystal.VIPreward);
                    UIRewardAll.instance.ShowItem(new int[] { 1, 2 }, new int[] { 50000, 50 });
                    break;
                case 9:
                    Singleton<GoldInapp>.Instance.UpdateGold(100000, CollectGold.VIPreward);
                    if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) < 4)
                    {
                        DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, 4);
                    }
                    UIRewardAll.instance.ShowItem(new int[] { 1, 31 }, new int[] { 100000, 0 });
                    break;
                case 10:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(100, CollectCrystal.VIPreward);
                    if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) < 4)
                    {
                        DecodeData.Set(GAMESTATE.CARD_POWER, 4);
                    }
                    UIRewardAll.instance.ShowItem(new int[] { 2, 32 }, new int[] { 100, 0 });
                    break;
                case 11:
                    Singleton<ItemManager>.Instance.AddNormalChest(30);
                    if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) < 4)
                    {
                        DecodeData.Set(GAMESTATE.CARD_QUEST_DROP, 4);
                    }
                    UIRewardAll.instance.ShowItem(new int[] { 24, 35 }, new int[] { 30, 0 });
                    break;
                case 12:
                    Singleton<ItemManager>.Instance.AddEpicChest(30);
                    if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) < 4)
                    {
                        DecodeData.Set(GAMESTATE.CARD_DRONE_TIME, 4);
                    }
                    UIRewardAll.instance.ShowItem(new int[] { 25, 36 }, new int[] { 30, 0 });
                    break;
            }       
        }

    }
}
