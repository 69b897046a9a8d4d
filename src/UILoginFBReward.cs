/*
 * Builds a popup that rewards a Facebook login and tiers of invited friends. Start wires the login
 * and close buttons and calls CheckFriendReward. CheckFriendReward reads the friend count from
 * FBManager and the PlayerPrefs claim flags to pick sprites and fill the per-session checkget
 * array. Each ClickClaim method pays out only when its checkget slot is true, then clears the slot
 * and writes the matching GoldInvite key so the tier stays claimed on later opens. ClickLogin
 * either starts a login or sends invites, and Update swaps the button label once a login started
 * here is complete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Localization;


public class UILoginFBReward : SingletonPopup<UILoginFBReward> {
    public List<Button> listBtnClaim;
    public List<Image> listImgClaim;
    public List<Image> listImgGold;
    public Button btnLogin;
    public GameObject goldFB;
    public Sprite sprEnable;
    public Sprite sprDisable;
    public Sprite sprGoldEnable;
    public Sprite sprGoldDisable;
    public Text txtFriend;
    public Text txtLogin;
    public Button btnClose;
    /// <summary>
    /// Set by ClickLogin when it starts a login. Update polls it, so the label changes only for a
    /// login begun from this popup.
    /// </summary>
    private bool check;
    /// <summary>
    /// One flag per reward tier, at 1, 3, 10 and 20 friends. True means the tier is reached and not
    /// yet claimed, and the ClickClaim methods act only on true.
    /// </summary>
    private bool[] checkget = new bool[4];

    void Start(){
        btnLogin.onClick.AddListener(() => 
        {
            ClickLogin();
        });
        btnClose.onClick.AddListener(() => 
        {
            ClickClose();
        });
        CheckFriendReward();
    }

    public void CheckFriendReward()
    {
        // A missing FirstLoginFB key reads as 0, so the first-login gold stays visible until that
        // key is set to something else.
        if (PlayerPrefs.GetInt("FirstLoginFB", 0) == 0) {
            goldFB.SetActive(true);
            txtLogin.text = LocalizationManager.Instance.GetLocalizedValue("btn_login");
        } else {
            goldFB.SetActive(false);
        }
        // Tier buttons map by index, so listBtnClaim, listImgClaim and listImgGold must each hold
        // at least four entries.
        listBtnClaim[0].onClick.AddListener(() => {
            ClickClaim1();
        });
        listBtnClaim[1].onClick.AddListener(() => {
            ClickClaim2();
        });
        listBtnClaim[2].onClick.AddListener(() => {
            ClickClaim3();
        });
        listBtnClaim[3].onClick.AddListener(() => {
            ClickClaim4();
        });
        // Every tier is reset to unclaimable before the login check, so a logged-out player can
        // claim nothing.
        checkget[0] = false;
        checkget[1] = false;
        checkget[2] = false;
        checkget[3] = false;
        if (FBManager.Instance.isLogin) {
            int _count = FBManager.Instance.countFriend;
            txtFriend.text = _count + string.Empty;
            txtLogin.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_invite_fr);
            // Thresholds are cumulative: with 12 friends tiers 0, 1 and 2 get new sprites, and
            // tier 3 (20 friends) keeps its scene sprites.
            if(_count >= 1){
                listImgGold[0].sprite = sprGoldEnable;
                // GoldInvite1 to GoldInvite4 read 0 until the matching ClickClaim writes 1, and
                // that keeps a tier from paying twice across sessions.
                if (PlayerPrefs.GetInt ("GoldInvite1", 0) == 0) {
                    listImgClaim[0].sprite = sprEnable;
                    checkget[0] = true;
                } else {
                    listImgClaim[0].sprite = sprDisable;
                }
            }
            if(_count >= 3){
                listImgGold[1].sprite = sprGoldEnable;
                if (PlayerPrefs.GetInt ("GoldInvite2", 0) == 0) {
                    listImgClaim[1].sprite = sprEnable;
                    checkget[1] = true;
                } else {
                    listImgClaim[1].sprite = sprDisable;
                }
            }
            if(_count >= 10)
            {
                listImgGold[2].sprite = sprGoldEnable;
                if (PlayerPrefs.GetInt ("GoldInvite3", 0) == 0) {
                    listImgClaim[2].sprite = sprEnable;
                    checkget[2] = true;
                } else {
                    listImgClaim[2].sprite = sprDisable;
                }
            }
            if(_count >= 20){
                listImgGold[3].sprite = sprGoldEnable;
                if (PlayerPrefs.GetInt ("GoldInvite4", 0) == 0) {
                    listImgClaim[3].sprite = sprEnable;
                    checkget[3] = true;
                } else {
                    listImgClaim[3].sprite = sprDisable;
                }
            }
        } else {
            txtFriend.text = "0";
            listImgGold[0].sprite = sprGoldDisable;
            listImgGold[1].sprite = sprGoldDisable;
            listImgGold[2].sprite = sprGoldDisable;
            listImgGold[3].sprite = sprGoldDisable;
        }

    }

    /// <summary>
    /// Builds a per-user key by concatenation; for example, user "42" and index 2 give
    /// "42GoldInvite2".
    /// </summary>
    public static string GetFBInviteClaimRef(string userId, int index)
    {
        return userId + "GoldInvite" + index;
    }

    private void ClickClose(){
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }

    public void Show()
    {
        Show(null);
    }

    private void ClickClaim1(){
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The checkget guard is the only gate on the payout, whatever sprite the button shows.
        if (checkget[0]) {
            GoldInapp.Instance.UpdateGold(1000, CollectGold.InviteFriends);
            checkget[0] = false;
            listImgClaim[0].sprite = sprDisable;
            // The claim is saved right after paying, so a reopened popup shows the tier as
            // claimed.
            PlayerPrefs.SetInt ("GoldInvite1", 1);
            AnalysticManager.Instance.FriendClaim(1);
            UIRewardAll.instance.ShowGold(1000);
        }
    }

    private void ClickClaim2(){
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (checkget[1]) {
            GoldInapp.Instance.UpdateGold(3000, CollectGold.InviteFriends);
            GoldInapp.Instance.UpdateCrystal(2, CollectCrystal.InviteFriends);
            checkget[1] = false;
            listImgClaim[1].sprite = sprDisable;
            PlayerPrefs.SetInt ("GoldInvite2", 1);
            ItemManager.Instance.AddNormalChest(1, CollectChest.InviteFB);
            AnalysticManager.Instance.FriendClaim(3);
            // The two arrays are parallel, item ids paired with amounts: 3000 gold, 2 crystals and
            // one chest, matching the grants above.
            UIRewardAll.instance.ShowItem (new []{ 1, 2, 24 }, new []{ 3000, 2, 1 });
        }
    }

    private void ClickClaim3(){
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (checkget[2]) {
            GoldInapp.Instance.UpdateGold(10000, CollectGold.InviteFriends);
            GoldInapp.Instance.UpdateCrystal(10, CollectCrystal.InviteFriends);
            checkget[2] = false;
            listImgClaim[2].sprite = sprDisable;
			PlayerPrefs.SetInt ("GoldInvite3", 1);
            ItemManager.Instance.AddNormalChest(2, CollectChest.InviteFB);
            AnalysticManager.Instance.FriendClaim(10);
            UIRewardAll.instance.ShowItem(new int[] { 1, 2, 24 }, new int[] { 10000, 10, 2 });
        }
    }

    private void ClickClaim4(){
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (checkget[3]) {
            GoldInapp.Instance.UpdateGold(30000, CollectGold.InviteFriends);
            GoldInapp.Instance.UpdateCrystal(20, CollectCrystal.InviteFriends);
            checkget[3] = false;
            listImgClaim[3].sprite = sprDisable;
            PlayerPrefs.SetInt ("GoldInvite4", 1);
            ItemManager.Instance.AddEpicChest(1, CollectChest.InviteFB);
            AnalysticManager.Instance.FriendClaim(20);
            UIRewardAll.instance.ShowItem(new[] { 1, 2, 25 }, new[] { 30000, 20, 1 });
        }
    }

    private void ClickLogin(){
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // When already logged in, the button sends invites. Otherwise it starts login and raises
        // check for Update.
        if (FBManager.Instance.isLogin) {
            FBManager.Instance.Invitefriend();
        } else {
            FBManager.Instance.OnLoginClick();
            check = true;
        }
    }

    void Update(){
        // Runs every frame but acts once, because check is cleared after the label is set.
        if (FBManager.Instance.isLogin && check) {
            txtLogin.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_invite_fr);
            check = false;
        }
    }
}
