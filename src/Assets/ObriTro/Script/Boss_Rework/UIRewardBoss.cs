/*
 * Shows the reward for one boss and pays it out once. CheckRewardBoss hides all reward panels,
 * then shows the one for the boss index and fills its label from the reward table. It also stores
 * the reward kind in typeRewardBoss and enables the claim button only when the boss has stars and
 * its PlayerPrefs claim flag is still 0. ClickClaimReward reads the viewed boss from
 * OnlyBossTypeManager and remaps it to a table slot. It then grants that amount through the gold,
 * crystal or chest manager for the stored kind, shows it in UIRewardAll and writes the claim flag.
 * CheckRewardBoss must run first, because the claim depends on the kind it stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardBoss : MonoBehaviour
{
    /// <summary>
    /// Root of the reward UI; ClickClaimReward hides it after paying out.
    /// </summary>
    public GameObject objReward;
    public GameObject chestNormal;
    public Text txtNormal;
    public GameObject chestEpic;
    public Text txtEpic;
    public GameObject gold;
    public Text txtGold;
    public GameObject crystal;
    public Text txtCrystal;

    /// <summary>
    /// Must carry an Animator, because CheckRewardBoss enables or disables that Animator together
    /// with interactable.
    /// </summary>
    public Button btnClaimReward;


    /// <summary>
    /// Holds 40 entries, read by index. The display reads reward[indexBoss] for bosses 0 to 28,
    /// slot 29 for boss 1000, slot 30 for boss 30 and slot 31 for bosses 31 to 39. Gold amounts sit
    /// at slots 0, 4, 8, 12, 16 and 19 (1000 up to 6000); the other slots are crystal or chest
    /// counts.
    /// </summary>
    int[] reward = new int[]{1000, 1,1,1,
                            2000, 1,1,1,
                            3000, 1,2,1,
                            4000, 1,2,1,
                            5000, 2,1,
                            6000, 2,3,1,
                            1,1,1,1,1,1,3,
                            1,1,1,1,1,
                            1,1,1,1,1};

    /// <summary>
    /// Reward kind of the boss last shown; ClickClaimReward pays by this value. An index with no
    /// matching case leaves it unchanged.
    /// </summary>
    private TypeRewardBoss typeRewardBoss;

    public void CheckRewardBoss(int indexBoss, int starBoss)
    {
        // GetInt returns 0 for a key never written, so an unclaimed boss with at least one star
        // gets an active, animated button. A claimed boss or a zero-star boss gets a disabled,
        // still one.
        if (PlayerPrefs.GetInt(GAMESTATE.CLAIM_CHEST_BOSS + indexBoss.ToString()) == 0  && starBoss > 0)
        {
            btnClaimReward.interactable = true;
            btnClaimReward.GetComponent<Animator>().enabled = true;
        }
        else
        {
            btnClaimReward.interactable = false;
            btnClaimReward.GetComponent<Animator>().enabled = false;
        }
        
        // All four panels are hidden first so only the case below shows. An index with no case
        // leaves all of them hidden.
        chestNormal.SetActive(false);
        chestEpic.SetActive(false);
        gold.SetActive(false);
        crystal.SetActive(false);
        switch (indexBoss)
        {
            // Up to boss 17 the panels cycle gold, normal chest, crystal, epic chest. From 18 the
            // order is epic, gold, normal, crystal, and 22 onward is epic chest, except boss 1000,
            // which is crystal. Gold text has no prefix and counts get "x", e.g. boss 5 shows "x"
            // + reward[5] = "x1".
            case 0:
                gold.SetActive(true);
                txtGold.text = reward[0].ToString();
                typeRewardBoss = TypeRewardBoss.GOLD;
                break;
            case 1:
                chestNormal.SetActive(true);
                txtNormal.text = "x" + reward[1].ToString();
                typeRewardBoss = TypeRewardBoss.NORMAL;
                break;
            case 2:
                crystal.SetActive(true);
                txtCrystal.text = "x" + reward[2].ToString();
                typeRewardBoss = TypeRewardBoss.CRYSTAL;
                break;
            case 3:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[3].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 4:
                gold.SetActive(true);
                txtGold.text = reward[4].ToString();
                typeRewardBoss = TypeRewardBoss.GOLD;
                break;
            case 5:
                chestNormal.SetActive(true);
                txtNormal.text = "x" + reward[5].ToString();
                typeRewardBoss = TypeRewardBoss.NORMAL;
                break;
            case 6:
                crystal.SetActive(true);
                txtCrystal.text = "x" + reward[6].ToString();
                typeRewardBoss = TypeRewardBoss.CRYSTAL;
                break;
            case 7:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[7].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 8:
                gold.SetActive(true);
                txtGold.text = reward[8].ToString();
                typeRewardBoss = TypeRewardBoss.GOLD;
                break;
            case 9:
                chestNormal.SetActive(true);
                txtNormal.text = "x" + reward[9].ToString();
                typeRewardBoss = TypeRewardBoss.NORMAL;
                break;
            case 10:
                crystal.SetActive(true);
                txtCrystal.text = "x" + reward[10].ToString();
                typeRewardBoss = TypeRewardBoss.CRYSTAL;
                break;
            case 11:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[11].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 12:
                gold.SetActive(true);
                txtGold.text = reward[12].ToString();
                typeRewardBoss = TypeRewardBoss.GOLD;
                break;
            case 13:
                chestNormal.SetActive(true);
                txtNormal.text = "x" + reward[13].ToString();
                typeRewardBoss = TypeRewardBoss.NORMAL;
                break;
            case 14:
                crystal.SetActive(true);
                txtCrystal.text = "x" + reward[14].ToString();
                typeRewardBoss = TypeRewardBoss.CRYSTAL;
                break;
            case 15:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[15].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 16:
                gold.SetActive(true);
                txtGold.text = reward[16].ToString();
                typeRewardBoss = TypeRewardBoss.GOLD;
                break;
            case 17:
                chestNormal.SetActive(true);
                txtNormal.text = "x" + reward[17].ToString();
                typeRewardBoss = TypeRewardBoss.NORMAL;
                break;
            case 18:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[18].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 19:
                gold.SetActive(true);
                txtGold.text = reward[19].ToString();
                typeRewardBoss = TypeRewardBoss.GOLD;
                break;
            case 20:
                chestNormal.SetActive(true);
                txtNormal.text = "x" + reward[20].ToString();
                typeRewardBoss = TypeRewardBoss.NORMAL;
                break;
            case 21:
                crystal.SetActive(true);
                txtCrystal.text = "x" + reward[21].ToString();
                typeRewardBoss = TypeRewardBoss.CRYSTAL;
                break;
            case 22:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[22].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 23:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[23].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 24:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[24].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 25:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[25].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 26:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[26].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 27:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[27].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 28:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[28].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            // Boss 1000 uses table slot 29, which no numbered case reads; ClickClaimReward saves
            // slot 29 under key 1000.
            case 1000:
                crystal.SetActive(true);
                txtCrystal.text = "x" + reward[29].ToString();
                typeRewardBoss = TypeRewardBoss.CRYSTAL;
                break;
            case 30:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[30].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            // From boss 31 to 39 every case shows reward[31].
            case 31:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 32:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 33:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 34:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 35:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 36:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 37:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 38:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
            case 39:
                chestEpic.SetActive(true);
                txtEpic.text = "x" + reward[31].ToString();
                typeRewardBoss = TypeRewardBoss.EPIC;
                break;
        }
    }

    /// <summary>
    /// Pays the reward chosen by the last CheckRewardBoss call, shows it, marks it claimed and
    /// closes the reward UI.
    /// </summary>
    public void ClickClaimReward()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS, false);
        int index = OnlyBossTypeManager.instance.indexBossView;
        // Maps the viewed boss to a table slot. Views 18 to 29 read the slot one lower and view 17
        // reads slot 29; e.g. view 20 reads reward[19] = 6000 and view 17 reads reward[29] = 1.
        // Other views read their own slot.
        if (index > 17 && index < 30)
        {
            index = index - 1;
        }
        else if (index == 17)
        {
            index = 29;
        }
        switch (typeRewardBoss)
        {
            // The first array passes UIRewardAll an item id for the kind (1, 2, 24 or 25) and the
            // second passes the amount.
            case TypeRewardBoss.GOLD:
                GoldInapp.Instance.UpdateGold(reward[index], CollectGold.BossReward);
                UIRewardAll.instance.ShowItem(new int[]{1},
                    new int[] { reward[index] });
                break;
            case TypeRewardBoss.CRYSTAL:
                GoldInapp.Instance.UpdateCrystal(reward[index], CollectCrystal.BossReward);
                UIRewardAll.instance.ShowItem(new int[] { 2 },
                    new int[] { reward[index] });
                break;
            case TypeRewardBoss.NORMAL:
                ItemManager.Instance.AddNormalChest(reward[index], CollectChest.Boss);
                UIRewardAll.instance.ShowItem(new int[] { 24 },
                    new int[] { reward[index] });
                break;
            case TypeRewardBoss.EPIC:
                ItemManager.Instance.AddEpicChest(reward[index], CollectChest.Boss);
                UIRewardAll.instance.ShowItem(new int[] { 25 },
                   new int[] { reward[index] });
                break;
        }
        // Slot 29 is saved under key 1000, the key CheckRewardBoss reads for boss 1000. Other
        // slots save under their own number, e.g. view 20 sets the flag for key 19.
        if (index == 29)
        {
            index = 1000;
        }
        // A flag of 1 makes CheckRewardBoss disable the button for that key from then on.
        PlayerPrefs.SetInt(GAMESTATE.CLAIM_CHEST_BOSS + index.ToString(), 1);
        objReward.SetActive(false);
    }
}
