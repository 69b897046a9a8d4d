/*
 * Runs the clan home screen: it shows clan and member info from GAMESTATE, drives clan actions
 * through request components and handles Back. Each action shows a waiting overlay, fetches or
 * adds its request component on the DungRequestBehaviour object and passes success and error
 * callbacks; errors hide the overlay and show the message. Create and leave reload clan data
 * through DungRequestBehaviour.InitClan on success. A static popup list acts as a stack that Back
 * unwinds before leaving for the Home scene.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using Clan;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class ClanHomeManager : Singleton<ClanHomeManager>
{
    /// <summary>
    /// Shared across instances and cleared in Awake, so a fresh screen starts with an empty stack.
    /// </summary>
    public static List<GameObject> popup = new List<GameObject>();
    public static int checkClaimAccum;

    public PopupChooseAvatar PopupChooseAvatar;
    public PopupNotification popupNotification;
    public PopupListReqClanPvP popupListReqClanPvP;
    public PopupShowListSendClanPvPReq popupShowListSendClanPvPReq;
    public Text txtClanName;
    public Image imgClanAvatar;
    public Text txtClanGold;
    public Text txtMyClanGold;

    private void Awake()
    {
        popup.Clear();
    }

    private void Start()
    {
        UpdateClanInfo();
    }

    public void BackAction()
    {
        // Walks from the newest entry: destroyed or already hidden popups are dropped and skipped,
        // and the first visible one is closed, through PopupClan.Hide when it has that component.
        // Back leaves for Home only when nothing visible remains. For example, with A hidden and B
        // visible, Back removes and hides B and stops, and A stays for the next Back.
        for (int i = popup.Count - 1; i >= 0; i--)
        {
            GameObject top = popup[i];
            popup.RemoveAt(i);
            if (top == null || !top.activeInHierarchy)
            {
                continue;
            }
            PopupClan popupClan = top.GetComponent<PopupClan>();
            if (popupClan != null)
            {
                popupClan.Hide();
            }
            else
            {
                top.SetActive(false);
            }
            return;
        }
        Singleton<WaitScene>.Instance.LoadScene("Home");
    }

    public void UpdateClanInfo()
    {
        // Without clan info nothing is updated, including both gold texts.
        if (GAMESTATE.clanInfo == null)
        {
            return;
        }
        if (txtClanName != null)
        {
            txtClanName.text = GAMESTATE.clanInfo.name;
        }
        if (imgClanAvatar != null)
        {
            imgClanAvatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(GAMESTATE.clanInfo.avatar, GAMESTATE.clanInfo.avatarVip);
        }
        UpdateClanGold();
    }

    public void UpdateClanGold()
    {
        if (txtClanGold != null && GAMESTATE.clanInfo != null)
        {
            txtClanGold.text = GAMESTATE.clanInfo.clanGold.ToString("N0");
        }
        // Member gold goes both to this screen and to the shop popup when it exists; missing
        // member info skips both.
        if (GAMESTATE.memberInfo == null)
        {
            return;
        }
        if (txtMyClanGold != null)
        {
            txtMyClanGold.text = GAMESTATE.memberInfo.gold.ToString("N0");
        }
        if (PopupShop.Instance != null && PopupShop.Instance.txtMyClanGold != null)
        {
            PopupShop.Instance.txtMyClanGold.text = GAMESTATE.memberInfo.gold.ToString("N0");
        }
    }

    public void CreatClan(string name, string description, int reqLevel, int joinFee, int avatar, int typeAvatar)
    {
        ClanInfo clan = new ClanInfo();
        clan.name = name;
        clan.description = description;
        clan.reqLevel = reqLevel;
        clan.joinFee = joinFee;
        clan.avatar = avatar;
        clan.avatarVip = typeAvatar;
        SingletonPopup<UIWating>.Instance.Show();
        Requester<CreatClan>().Request(clan, ReloadClanHome, ShowError);
    }

    public void EditClan(string name, string description, int reqLevel, int joinFee, int avatar, int typeAvatar)
    {
        // Fields the form does not edit are copied from the current clan, or from a blank ClanInfo
        // when none is loaded, so the sent object is complete and can replace the local copy after
        // success.
        ClanInfo current = GAMESTATE.clanInfo ?? new ClanInfo();
        ClanInfo clan = new ClanInfo();
        clan.clanId = current.clanId;
        clan.createdTime = current.createdTime;
        clan.clanPoint = current.clanPoint;
        clan.clanGold = current.clanGold;
        clan.memberCount = current.memberCount;
        clan.maxSize = current.maxSize;
        clan.flag = current.flag;
        clan.avatarBorder = current.avatarBorder;
        clan.name = name;
        clan.description = description;
        clan.reqLevel = reqLevel;
        clan.joinFee = joinFee;
        clan.avatar = avatar;
        clan.avatarVip = typeAvatar;
        SingletonPopup<UIWating>.Instance.Show();
        Requester<EditClan>().Request(clan, result =>
        {
            if (!result)
            {
                return;
            }
            // On success the edited copy becomes the local clan info without a reload, BackAction
            // closes the top popup, and a success message replaces the overlay.
            GAMESTATE.clanInfo = clan;
            UpdateClanInfo();
            BackAction();
            SingletonPopup<UIWating>.Instance.Hide(LocalizationManager.Instance.GetLocalizedValue("txt_success"), null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
        }, ShowError);
    }

    public void DonateClan(int gold)
    {
        SingletonPopup<UIWating>.Instance.Show();
        Requester<DonateClan>().Request(gold, result =>
        {
            if (result)
            {
                // Gold texts are redrawn from GAMESTATE after a successful donation.
                UpdateClanGold();
                SingletonPopup<UIWating>.Instance.Hide(LocalizationManager.Instance.GetLocalizedValue("txt_success"), null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
            }
        }, ShowError);
    }

    public void JoinClan(int feeJoin, int clanId)
    {
        // Gold is checked locally first; when it is short, a confirm dialog offers the purchase
        // popup on its first tab, and no request is sent.
        if (!Singleton<GoldInapp>.Instance.CheckGold(feeJoin))
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
            {
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
            }, null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
            return;
        }
        SingletonPopup<UIWating>.Instance.Show();
        Requester<AskJoinClan>().Request(feeJoin, clanId, result =>
        {
            if (result)
            {
                SingletonPopup<UIWating>.Instance.Hide(LocalizationManager.Instance.GetLocalizedValue("txt_success"), null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
            }
        }, ShowError);
    }

    public void LeaveClan()
    {
        // With a notification popup assigned, leaving runs only after confirmation, and cancel
        // does nothing; without one it leaves at once.
        Action leave = () =>
        {
            SingletonPopup<UIWating>.Instance.Show();
            Requester<LeaveClan>().Request(ReloadClanHome, ShowError);
        };
        if (popupNotification == null)
        {
            leave();
            return;
        }
        popupNotification.gameObject.SetActive(true);
        popupNotification.Show(LocalizationManager.Instance.GetLocalizedValue("clan_txt17"), leave, () => { });
    }

    public void FetchListClanPvPReq()
    {
        SingletonPopup<UIWating>.Instance.Show();
        Requester<FetchReceivedClanPvP>().Request(list =>
        {
            // The overlay hides before the list popup opens with the received requests.
            SingletonPopup<UIWating>.Instance.Hide();
            popupListReqClanPvP.gameObject.SetActive(true);
            popupListReqClanPvP.Show(list);
        }, ShowError);
    }

    public void FetchListSendClanPvPReq()
    {
        SingletonPopup<UIWating>.Instance.Show();
        Requester<FetchSentClanPvP>().Request(list =>
        {
            // Same flow for the requests this clan has sent.
            SingletonPopup<UIWating>.Instance.Hide();
            popupShowListSendClanPvPReq.gameObject.SetActive(true);
            popupShowListSendClanPvPReq.Show(list);
        }, ShowError);
    }

    private void ReloadClanHome(bool result)
    {
        // On success the overlay closes and clan data is reloaded through InitClan.
        if (result)
        {
            SingletonPopup<UIWating>.Instance.Hide();
            Singleton<DungRequestBehaviour>.Instance.InitClan();
        }
    }

    private void ShowError(string error)
    {
        // Every failed action ends here: the overlay closes and shows the error text.
        SingletonPopup<UIWating>.Instance.Hide(error, null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
    }

    private static T Requester<T>() where T : Component
    {
        // Request components live on the DungRequestBehaviour object and are added on first use,
        // so each type is reused across calls.
        GameObject hub = Singleton<DungRequestBehaviour>.Instance.gameObject;
        T requester = hub.GetComponent<T>();
        if (requester == null)
        {
            requester = hub.AddComponent<T>();
        }
        return requester;
    }
}
