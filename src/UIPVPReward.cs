/*
 * Shows the PvP reward popup. Start shifts the two column groups on iPad layouts and calls
 * SetInfo. SetInfo places a league marker by comparing ItemManager.combatPower against
 * combat-power thresholds. It then reads the stored PvP points, turns them into a rank level and
 * sizes a progress bar to match. ClickClaimProgress grants the reward for a milestone index and
 * shows it through UIRewardAll.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UIPVPReward : SingletonPopup<UIPVPReward>
{
    public RectTransform groupLeft, groupRight, currentLeague, rectRank, progress;
    public Text txtPVPPoint;
    /// <summary>
    /// listPosLeague holds five y positions for the marker, one per band. combatList holds four
    /// ascending thresholds that split combat power into those bands.
    /// </summary>
    public float[] listPosLeague, combatList;

    void Start()
    {
        if (ItemManager.isIpad)
        {
            groupLeft.localPosition = new Vector2(-60f, 0);
            groupRight.localPosition = new Vector2(150, 0);
        }

        SetInfo();
    }

    private void SetInfo()
    {
        // Remote config replaces the inspector thresholds when present. Otherwise the serialized
        // combatList is used.
        if (CrossAdsManager.Instance.Config != null)
        {
            combatList = CrossAdsManager.Instance.Config.combatPowerPvPRanges;
        }
        // Bands are half-open: with thresholds 100, 200, 300 and 400, a power of 250 passes the
        // third test and uses listPosLeague[2]. A negative power matches no branch, and the marker
        // keeps its position.
        if (ItemManager.combatPower >= 0 && ItemManager.combatPower < combatList[0])
        {
            currentLeague.localPosition = new Vector3(-334, listPosLeague[0]);
        }
        else if (ItemManager.combatPower >= combatList[0] && ItemManager.combatPower < combatList[1])
        {
            currentLeague.localPosition = new Vector3(-334, listPosLeague[1]);
        }
        else if (ItemManager.combatPower >= combatList[1] && ItemManager.combatPower < combatList[2])
        {
            currentLeague.localPosition = new Vector3(-334, listPosLeague[2]);
        }
        else if (ItemManager.combatPower >= combatList[2] && ItemManager.combatPower < combatList[3])
        {
            currentLeague.localPosition = new Vector3(-334, listPosLeague[3]);
        }
        else if (ItemManager.combatPower >= combatList[3])
        {
            currentLeague.localPosition = new Vector3(-334, listPosLeague[4]);
        }

        PvPRankUser rankData = new PvPRankUser();
        rankData.pvpPoint = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
        int levelRank = PVPPointCalculator.GetLevelPvP(rankData.pvpPoint);
        MGDebug.Log(DevId.Quarelix, "levelRank:" + levelRank);
        txtPVPPoint.text = rankData.pvpPoint.ToString();
        float posNew = 0f;
        if (levelRank < 15)
        {
            // Level 0 is treated as 1, so PointDatas[lv - 1] stays in range.
            int lv = levelRank > 0 ? levelRank : 1;
            // Gives the fraction of the way from the current level's point floor to the next; for
            // example, floors 100 and 300 with 200 points give 0.5.
            float value = (float)(rankData.pvpPoint - PVPPointCalculator.PointDatas[lv - 1]) / (float)(PVPPointCalculator.PointDatas[lv] - PVPPointCalculator.PointDatas[lv - 1]);
            Debug.Log("value:" + value);
            // Each level adds 150 units of bar height. Level 3 at value 0.5 gives 150*2 +
            // 150*(-0.5) = 225.
            posNew = 150 * (levelRank - 1) + 150 * (value - 1);
        }
        else
        {
            // From level 15 up, the bar is drawn at a fixed height.
            posNew = 2246f;
        }
        MGDebug.Log(DevId.Quarelix, "posNew:" + posNew);
        // Only the height changes; the width stays at 51.
        progress.sizeDelta = new Vector2(51, posNew);
    }

    public void Show()
    {
       
        Show(null);
    }

    /// <summary>
    /// index is the milestone slot. Slots 0 to 3 give rising gold, 4, 5 and 7 one crystal, 8 and 10
    /// a normal chest, and 11, 13 and 14 an epic chest. Slots 6, 9 and 12 unlock a skin or wing by
    /// writing 1 to its key. Any other index does nothing.
    /// </summary>
    public void ClickClaimProgress(int index)
    {
        switch (index)
        {
            case 0:
                GoldInapp.Instance.UpdateGold(1000, CollectGold.PVPReward);
                UIRewardAll.instance.ShowGold(1000);
                break;
            case 1:
                GoldInapp.Instance.UpdateGold(2000, CollectGold.PVPReward);
                UIRewardAll.instance.ShowGold(2000);
                break;
            case 2:
                GoldInapp.Instance.UpdateGold(4000, CollectGold.PVPReward);
                UIRewardAll.instance.ShowGold(4000);
                break;
            case 3:
                GoldInapp.Instance.UpdateGold(8000, CollectGold.PVPReward);
                UIRewardAll.instance.ShowGold(8000);
                break;
            case 4:
                GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.PVPReward);
                UIRewardAll.instance.ShowCrystal(1);
                break;
            case 5:
                GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.PVPReward);
                UIRewardAll.instance.ShowCrystal(1);
                break;
            case 6:
                // Ownership is stored by key, GAMESTATE.SKIN plus the item number. The reward
                // display shows the item with amount 0.
                DecodeData.Set(GAMESTATE.SKIN + 23, 1);
                UIRewardAll.instance.ShowItem(new[] { 48 }, new[] { 0 });
                break;
            case 7:
                GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.PVPReward);
                UIRewardAll.instance.ShowCrystal(1);
                break;
            case 8:
                ItemManager.Instance.AddNormalChest(1, CollectChest.PVPReward);
                UIRewardAll.instance.ShowItem(new[] { 24 }, new[] { 1 });
                break;
            case 9:
                DecodeData.Set(GAMESTATE.SUPER_WING + 6, 1);
                UIRewardAll.instance.ShowItem(new[] { 51 }, new[] { 0 });
                break;
            case 10:
                ItemManager.Instance.AddNormalChest(1, CollectChest.PVPReward);
                UIRewardAll.instance.ShowItem(new[] { 24 }, new[] { 1 });
                break;
            case 11:
                ItemManager.Instance.AddEpicChest(1, CollectChest.PVPReward);
                UIRewardAll.instance.ShowItem(new[] { 25 }, new[] { 1 });
                break;
            case 12:
                DecodeData.Set(GAMESTATE.SKIN + 73, 1);
                UIRewardAll.instance.ShowItem(new[] { 50 }, new[] { 0 });
                break;
            case 13:
                ItemManager.Instance.AddEpicChest(1, CollectChest.PVPReward);
                UIRewardAll.instance.ShowItem(new[] { 25 }, new[] { 1 });
                break;
            case 14:
                ItemManager.Instance.AddEpicChest(1, CollectChest.PVPReward);
                UIRewardAll.instance.ShowItem(new[] { 25 }, new[] { 1 });
                break;
            default:
                break;
        }
    }

    public void ClickClaimSeason()
    {

    }
}
