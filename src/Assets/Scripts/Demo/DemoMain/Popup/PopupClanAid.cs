/*
 * Drives the clan aid popup, which shows two countdowns and opens the lists of sent and received
 * requests. One countdown is for asking for aid and one is for accepting it. Show takes both
 * cooldowns in seconds, turns each into a UTC deadline and sets a flag that Update checks every
 * frame to redraw the time left. The begging entries in listBegClan are disabled while the ask
 * countdown runs. Each list button shows a waiting popup and fires a fetch request; its callback
 * hides the waiting popup before opening the matching list popup.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class PopupClanAid : SingletonPopup<PopupClanAid>
{
    [SerializeField] public Button btnListAsk, btnListAid, btnClose;
    [SerializeField] public List<UiBegClan> listBegClan = new();
    [SerializeField] public Text txtTimeWaitAsk;
    [SerializeField] public Text txtTimeAccpet;
    /// <summary>
    /// Set by ShowAsk or ShowAid when a positive delay arrives, and cleared by Update once the
    /// deadline passes. While set, Update rewrites the matching text every frame.
    /// </summary>
    public bool countTimeAsk = false;
    public bool countTimeAid = false;

    DateTime TStimeAsk;
    DateTime TStimeAid;
    TimeSpan CounttimeAsk;
    TimeSpan CounttimeAid;

    private void Start()
    {
        btnListAsk.onClick.AddListener(ListAsk);
        btnListAid.onClick.AddListener(ListAid);
        btnClose.onClick.AddListener(() => Hide());
    }

    private void Update()
    {
        if (countTimeAsk)
        {
            // Time left is the deadline minus now. Once it is zero or less, the text switches to
            // the localized ready label and counting stops.
            CounttimeAsk = TStimeAsk - DateTime.UtcNow;
            if (CounttimeAsk.TotalSeconds > 0)
            {
                // Only the Hours, Minutes and Seconds parts are shown, so 3725 s left prints
                // 01:02:05 and whole days are not displayed.
                txtTimeWaitAsk.text = string.Format("{0:D2}:{1:D2}:{2:D2}", CounttimeAsk.Hours, CounttimeAsk.Minutes, CounttimeAsk.Seconds);
            }
            else
            {
                txtTimeWaitAsk.text = LocalizationManager.Instance.GetLocalizedValue("market_7");
                countTimeAsk = false;
            }
        }
        if (countTimeAid)
        {
            CounttimeAid = TStimeAid - DateTime.UtcNow;
            if (CounttimeAid.TotalSeconds > 0)
            {
                txtTimeAccpet.text = string.Format("{0:D2}:{1:D2}:{2:D2}", CounttimeAid.Hours, CounttimeAid.Minutes, CounttimeAid.Seconds);
            }
            else
            {
                txtTimeAccpet.text = LocalizationManager.Instance.GetLocalizedValue("market_7");
                countTimeAid = false;
            }
        }
    }

    public void ShowAsk(long timeAsk)
    {
        // A delay of zero or less means the user may ask now, so the begging entries are enabled
        // and the ready label is shown.
        if (timeAsk > 0)
        {
            TStimeAsk = DateTime.UtcNow.AddSeconds(timeAsk);
            countTimeAsk = true;
            foreach (var item in listBegClan)
            {
                item.InActive();
            }
        }
        else
        {
            txtTimeWaitAsk.text = LocalizationManager.Instance.GetLocalizedValue("market_7");
            foreach (var item in listBegClan)
            {
                item.Active();
            }
        }
    }

    public void ShowAid(long timeAccept)
    {
        if (timeAccept > 0)
        {
            TStimeAid = DateTime.UtcNow.AddSeconds(timeAccept);
            countTimeAid = true;
        }
        else
        {
            txtTimeAccpet.text = LocalizationManager.Instance.GetLocalizedValue("market_7");
        }
    }

    public void Show(long timeAsk, long timeAccept)
    {
        ShowAsk(timeAsk);
        ShowAid(timeAccept);
        Show(null, true);
    }

    void ListAsk()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mFetchSentClanAid.Request(CallbackListASk, CallBackError);
    }

    void ListAid()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mFetchClanAid.Request(CallbackListAid, CallBackError);
    }

    void CallBackError(string error)
    {
        SingletonPopup<UIWating>.Instance.Hide(error);
    }

    void CallbackListASk(List<ClanAid> result)
    {
        SingletonPopup<UIWating>.Instance.Hide(() =>
        {
            SingletonPopup<PopupListSendClanAid>.Instance.Show(result);
        });
    }

    void CallbackListAid(List<ClanAid> result)
    {
        SingletonPopup<UIWating>.Instance.Hide(() =>
        {
            // Accepting is allowed only while no accept countdown is running.
            SingletonPopup<PopupListReqClanAid>.Instance.Show(result,!countTimeAid);
        });
    }
}
