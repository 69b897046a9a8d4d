/*
 * Fills a profile popup for one player from a User record and routes its buttons to follow-up
 * popups and server requests. Show is the entry point: it stores the user and writes the text
 * fields. It then decodes three packed digit fields into ship, drone and card slot images before
 * opening the popup. The mail, PvP history and clan buttons read k and n from that stored user, so
 * they act on the most recently shown player. Server requests put up the waiting popup first, and
 * each callback hides it before any result popup opens.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using System.Collections.Generic;
using BraroTo;
using System;
using Localization;
using BraroTo.Data;

public class UIFriendLeaderboard : SingletonPopup<UIFriendLeaderboard>
{
    public GameObject wingHalloween;

    public Image avatarClan;
    public Button clickAvatarClan;
    public Text nameClan;

    public Image imgAvatar;
    public Text txtName, txtEndless, txtStar, txtLimit, txtPower,txtCombat,txtPvpPoint, txtLevel;
    public Image imgVip;
    public Image imgSpaceship;

    public Sprite[] sprVip;

    public Text txtRankGlobal , txtRankCountry ;
    public Text txtWinRate;

    public Button btnClose;

    public List<GameObject> listSpaceshipObject;

    /// <summary>
    /// Added to user.g for the power text and indexed by the clamped user.h, so it needs an entry
    /// for every ship index Show can reach.
    /// </summary>
    private int[] startPower = new int[] { 10, 11, 11, 12, 12, 13, 14, 15, 16, 17 };
    /// <summary>
    /// Holds the player last passed to Show; it starts as an empty User so the button handlers have
    /// an object before the first Show.
    /// </summary>
    private User user = new User();

    public Button btnAccount;
    public Button btnShare;
    public Button btnMail;
    public Button btnHistoryPvP;

    [Header("Card")]
    public List<Image> borderCard;
    public List<Image> iconCard;
    public List<Sprite> activeIconCard;
    public List<Sprite> typeCard;


    [Header("Space")]
    public List<Image> spaceShip;
    public List<SkinSpaceShip> skinSpaceShip;
    public List<GameObject> fxSkinShip;

    [Header("Miniship")]
    public List<Image> miniShip;
    private Sprite defaultAvatar;

    void Start()
    {
        btnClose.onClick.AddListener(() =>
        {
           ClickClose();
        });

        btnAccount.onClick.AddListener(() =>
        {
            ClickAccount();
        });

        btnShare.onClick.AddListener(() =>
        {
            ShareFacebook();
        });

        clickAvatarClan.onClick.AddListener(ClickAvatarClan);

        btnHistoryPvP.onClick.AddListener(ShowHistoryPvP);

        btnMail.onClick.AddListener(Mail);

        // Caches the sprite the avatar image starts with, so ResetNameAndAvatar can restore it
        // after Show or a login has replaced it.
        defaultAvatar = imgAvatar.sprite;

    }

    private void Mail()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // Sending mail needs the local player to have an id; without one the name input popup
        // opens instead.
        if (!string.IsNullOrEmpty(GAMESTATE.user_id))
        {
            SingletonPopup<PopupSentMail>.Instance.Show(user.n, user.k);
        }
        else
        {
            SingletonPopup<UIInputName>.Instance.Show();
        }
    }

    private void ShowHistoryPvP()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        // The same method name is passed for success and failure; overload resolution picks the
        // list overload for the success delegate and the string overload for the error delegate.
        DungRequestBehaviour.mReadUserPvPHistory.Request(user.k, CallBackShowHistory, CallBackShowHistory);
    }

    private void CallBackShowHistory(string result)
    {
        // Failure path: closes the waiting popup with the localized status text instead of opening
        // the history.
        SingletonPopup<UIWating>.Instance.Hide(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("res_stt02"));
    }

    private void CallBackShowHistory(List<PvPUserHistory> result)
    {
        Debug.Log(result.Count);
        // The history popup opens only after the waiting popup has finished hiding, and it
        // receives the stored user along with the entries.
        SingletonPopup<UIWating>.Instance.Hide(() =>{
            SingletonPopup<UiUserPvPHistory>.Instance.Show(result, user);
        });
    }

    private void ClickAvatarClan()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        // Asks for full clan information using the shown player's k, with 0 as the second
        // argument; success opens UIClanInfor, failure only closes the waiting popup.
        DungRequestBehaviour.mReadFullClanInfor.Request(user.k, 0, CallbackShowData , CallBackError);
    }

    private void CallbackShowData(Clan.ReadFullClanInfoResponse data)
    {
        SingletonPopup<UIWating>.Instance.Hide(()=> {
            SingletonPopup<UIClanInfor>.Instance.ShowInfor(data);
        });
    }

    private void CallBackError(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();
    }

    private void ClickLogin()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // When login completes, the name and avatar are refreshed both here and on the home
        // screen, and the share button is turned back on because Show hides it for other players.
        SingletonGame<FBManager>.Instance.OnLoginClick((callback) => {
            txtName.text = GAMESTATE.name;
            Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(imgAvatar, GAMESTATE.user_id);
            Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(Singleton<HomeController>.Instance.imgAvatar, GAMESTATE.user_id);
            btnShare.gameObject.SetActive(true);
        });
    }
    /// <summary>
    /// Restores the local name and the cached default avatar here and on the home screen, checking
    /// each target for null first.
    /// </summary>
    public void ResetNameAndAvatar()
    {
        if (txtName != null)
        {
            txtName.text = GAMESTATE.name;
        }
        if (imgAvatar != null)
        {
            imgAvatar.sprite = defaultAvatar;
        }
        if (Singleton<HomeController>.Instance.imgAvatar != null)
        {
            Singleton<HomeController>.Instance.imgAvatar.sprite = defaultAvatar;
        }
    }
    public void ClickAccount()
    {
        SingletonPopup<DialogAccount>.Instance.Show();
    }

    private void ShareFacebook()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<Share>.Instance.ShareScreenshotWithText(" Hey, This is my game progress in Alien Shooter \nhttp://game-news.example/2018/07/progress.html");
    }

    private void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }

    /// <summary>
    /// The caller supplies the avatar sprite; isUser selects the local-player layout and replaces
    /// the passed ranks with the ones held in GAMESTATE.
    /// </summary>
    public void Show(User user,Sprite avatar, bool isUser, string rankGlobal = "--", string rankCountry = "--")
    {
        this.user = user;

        imgAvatar.sprite = avatar;

        string name = user.n;
        // Names longer than 16 characters are cut to their first 16; a null name passes through
        // unchanged.
        if (user.n != null && user.n.Length > 16)
        {
            name = user.n.Substring(0, 16);
        }
        txtName.text = name;

        // The n0 format adds group separators and no decimals, e.g. 1234567 shows as 1,234,567
        // under an English culture.
        txtEndless.text = user.b.ToString("n0");
        txtLevel.text = "Lv <color=Yellow>" + user.c.ToString() + "</color>";
        txtStar.text = user.d.ToString();
        // Ship indices below 2 are raised to 2 and written back into the stored user, e.g. h 0
        // shows ship object 2 and adds startPower[2].
        if (user.h < 2)
        {
            user.h = 2;
        }
        // Hides every ship object before showing the one at index h, so only one is visible.
        foreach (GameObject ship in listSpaceshipObject) ship.SetActive(false);
        listSpaceshipObject[user.h].SetActive(true);

        // Limit is shown as f plus 10, e.g. 5 shows as 15.
        txtLimit.text = (user.f + 10).ToString();
        // Power is g plus the base for the ship from startPower, e.g. g 3 with h 2 gives 3 + 11 =
        // 14.
        txtPower.text = (user.g + startPower[user.h]).ToString();
        txtCombat.text = user.e.ToString("n0");
        txtPvpPoint.text = user.pvpPoint.ToString("n0");

        HandleListSpaceSHip(user.listSpaceShip, ref spaceShip);
        HandleListMiniship(user.listMiniShip, ref miniShip);
        HandleListCard(user.listCard, ref borderCard, ref iconCard);

        imgVip.sprite = sprVip[user.vip];

        // Rank texts are optional in the layout; a set txtRankCountry is taken to mean
        // txtRankGlobal is set too.
        if(txtRankCountry != null)
        {
            txtRankCountry.text = rankCountry;
            txtRankGlobal.text = rankGlobal;
        }

        if (!string.IsNullOrEmpty(user.clanName))
        {
            avatarClan.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(user.clanAvatar, user.clanAvatarVip);
            nameClan.text = user.clanName;
            avatarClan.gameObject.SetActive(true);
        }
        else
        {
            avatarClan.gameObject.SetActive(false);
        }
      

        // A zero win rate hides the history button and shows -- instead of a percentage.
        if (user.winRate != 0)
        {
            btnHistoryPvP.gameObject.SetActive(true);
            txtWinRate.text = user.winRate.ToString() + "%";
        }
        else
        {
            btnHistoryPvP.gameObject.SetActive(false);
            
            txtWinRate.text = "--";
        }

        // btnShare changes only for other players, where it is hidden; for the local player it
        // keeps its current state.
        if (isUser)
        {
            if (txtRankCountry != null)
            {
                txtRankCountry.text = GAMESTATE.rankCountry;
                txtRankGlobal.text = GAMESTATE.rankGlobal;
            }

            btnMail.gameObject.SetActive(false);
            btnAccount.gameObject.SetActive(true);
        }
        else
        {
            btnShare.gameObject.SetActive(false);
            btnMail.gameObject.SetActive(true);
            btnAccount.gameObject.SetActive(false);
        }

        Show();
    }
    
    /// <summary>
    /// Reads listMiniShip as decimal digits from the left, one per drone slot. Every slot starts
    /// black and turns white when its digit is non-zero, and k starts at the 10^7 place. Values
    /// below 1111112 are first multiplied by 10, which shifts a seven-digit value left one place:
    /// 1010101 becomes 10101010 and lights slots 0, 2, 4 and 6 within the MAX_DRONE slots read.
    /// Zero leaves every slot black.
    /// </summary>
    private void HandleListMiniship(int listMiniShip, ref List<Image> _MiniShip)
    {
        int k = 10000000;
        int temp;
        if(listMiniShip < 1111112)
        {
            temp = listMiniShip * 10;  
        }
        else
        {
            temp = listMiniShip;
        }
        foreach (Image img in _MiniShip) img.color = Color.black;
        if (temp == 0)
        {
            return;
        }
        for (int i = 0; i < SyncDataUtil.MAX_DRONE; i++)
        {
             // m is the current leading digit; temp %= k then drops it and k /= 10 moves to the
             // next place.
             int m = temp / k;
            if (m != 0)
                {
                    _MiniShip[i].color = Color.white;
                }
            temp %= k;
            k /= 10;
        }
    }

    /// <summary>
    /// Reads _listCard as ten decimal digits from the left, one per card slot, starting at the 10^9
    /// place. A digit from 1 to 4 sets that slot's border to typeCard[digit - 1] and its icon to
    /// the slot's active icon; 0 and 5 to 9 leave the slot as it was. E.g. 3000000001 gives slot 0
    /// border typeCard[2] and slot 9 border typeCard[0]. A zero value returns before touching any
    /// slot.
    /// </summary>
    private void HandleListCard(long _listCard , ref List<Image> _border, ref List<Image> _iconCard)
    {
        long k = 1000000000;
        long temp = _listCard;
        if (temp == 0)
        {
            return;
        }
        for(int i = 1; i <= 10; i++)
        {
            long m = temp / k;
            if(m >= 1 && m <= 4)
            {
                // m - 1 maps digits 1 to 4 onto typeCard indices 0 to 3; every case sets the same
                // active icon for the slot.
                switch(m - 1)
                {
                    case 0:
                        _border[i - 1].sprite = typeCard[0];
                        _iconCard[i - 1].sprite = activeIconCard[i - 1];
                        break;
                    case 1:
                        _border[i - 1].sprite = typeCard[1];
                        _iconCard[i - 1].sprite = activeIconCard[i - 1];

                        break;
                    case 2:
                        _border[i - 1].sprite = typeCard[2];
                        _iconCard[i - 1].sprite = activeIconCard[i - 1];
                        break;
                    case 3:
                        _border[i - 1].sprite = typeCard[3];
                        _iconCard[i - 1].sprite = activeIconCard[i - 1];
                       break;
                }
            }
            temp %= k;
            k /= 10;
        }
    }
  
    /// <summary>
    /// Uses the same ten-digit reading as HandleListCard, one digit per ship slot. Digit 0 blackens
    /// the slot, and digits 1 to 4 make it white with defaultSkin, Skin1, Skin2 or Skin3; other
    /// digits leave the image alone. Each slot's effect is switched off first, then on only for
    /// digit 3 on slots 4 to 10 or digit 4 on slots 1 to 3 (1-based i). E.g. 4000000003 gives slot
    /// 1 Skin3 with effect and slot 10 Skin2 with effect. A zero value returns without resetting
    /// anything.
    /// </summary>
    private void HandleListSpaceSHip(long listSpaceShip, ref List<Image> _listSpaceShip)
    {
        long k = 1000000000;
        long temp = listSpaceShip;
		if (temp == 0)
        {
            return;
        }
        for (int i = 1; i <= 10; i++)
        {
            long m = temp / k;
            fxSkinShip[i - 1].SetActive(false);
            if (m >= 0 && m <= 4)
            {
                switch ((int)m)
                {
                    case 0:
                        _listSpaceShip[i - 1].color = Color.black;
                        break;
                    case 1:
                        _listSpaceShip[i - 1].color = Color.white;
                        _listSpaceShip[i - 1].sprite = skinSpaceShip[i - 1].defaultSkin;
                        break;
                    case 2:
                        _listSpaceShip[i - 1].color = Color.white;
                        _listSpaceShip[i - 1].sprite = skinSpaceShip[i - 1].Skin1;
                        break;
                    case 3:
                        _listSpaceShip[i - 1].color = Color.white;
                        _listSpaceShip[i - 1].sprite = skinSpaceShip[i - 1].Skin2;
                        if (i >= 4 && i <= 10)
                        {
                            fxSkinShip[i - 1].SetActive(true);
                        }
                        break;
                    case 4:
                        _listSpaceShip[i - 1].color = Color.white;
                        _listSpaceShip[i - 1].sprite = skinSpaceShip[i - 1].Skin3;
                        if (i <= 3)
                        {
                            fxSkinShip[i - 1].SetActive(true);
                        }
                        break;
                }
            }
            temp %= k;
            k /= 10;
        }
    }
}
