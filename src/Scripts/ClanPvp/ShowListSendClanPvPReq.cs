/*
 * Drives one outgoing clan PvP request row. Show stores the ClanPvPReq and displays the target
 * clan from its toClan fields. The cancel button withdraws the request by its reqId, and tapping
 * the avatar fetches and shows the target clan's full info. Each request opens the waiting popup
 * that its callbacks close, and a successful cancel or a string reply hides the row.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;

public class ShowListSendClanPvPReq : MonoBehaviour
{
    public Button btnCancel;
    public Image avatar;
    public Text name;

    ClanPvPReq thisData;
    void Start()
    {
        btnCancel.onClick.AddListener(CancelRequest);
        avatar.gameObject.GetComponent<Button>().onClick.AddListener(ClickClanAvatar);
    }
    public void Show(ClanPvPReq data)
    {
        thisData = data;
        avatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(data.toClanAvatar, data.toClanAvatarVip);
        name.text = data.toClanName;
    }

    void CancelRequest()
    {
        SingletonPopup<UIWating>.Instance.Show();
        // Both delegate parameters take Callback; the overload matching each parameter type is
        // chosen.
        DungRequestBehaviour.mCancelSentClanPvP.Request(thisData.reqId, Callback, Callback);
    }
    void ClickClanAvatar()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mReadFullClanInfor.Request(string.Empty, thisData.toClanId, CallbackShowData, CallBackError);
    }

    void CallBackError(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();
    }

    void CallbackShowData(Clan.ReadFullClanInfoResponse data)
    {
        SingletonPopup<UIWating>.Instance.Hide(() =>
        {
            SingletonPopup<UIClanInfor>.Instance.ShowInfor(data);
        });
    }

    void Callback(string result)
    {
        // The closing popup also gets the localized clan_txt120 text, the same as in the success
        // case below.
        SingletonPopup<UIWating>.Instance.Hide(result, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
        this.gameObject.SetActive(false);

    }
    void Callback(bool result)
    {
        if (result)
        {
            SingletonPopup<UIWating>.Instance.Hide(
                TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_success")
                
                , null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
                
            this.gameObject.SetActive(false);
        }
    }
}
