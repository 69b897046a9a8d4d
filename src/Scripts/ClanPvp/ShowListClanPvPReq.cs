/*
 * Drives one incoming clan PvP request row with accept, reject and view-clan buttons, all working
 * on the ClanPvPReq stored by Show, which must run before any button is used. Each server call
 * shows the waiting popup, and its callbacks hide it. A successful reply or a string reply hides
 * this row, and an accepted request then reloads clan data through InitClan.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;

public class ShowListClanPvPReq : MonoBehaviour
{
    public Button btnReject;
    public Button btnAccept;
    public Image avatar;
    public Text name;

    ClanPvPReq thisData;
    void Start()
    {
        btnReject.onClick.AddListener(Reject);
        btnAccept.onClick.AddListener(Accept);
        // The avatar Image must carry a Button component; its click opens the full clan info.
        avatar.gameObject.GetComponent<Button>().onClick.AddListener(ClickClanAvatar);
    }
    public void Show(ClanPvPReq data)
    {
        thisData = data;
        avatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(data.clanAvatar, data.clanAvatarVip);
        name.text = data.clanName;

    }

    void Reject()
    {
        SingletonPopup<UIWating>.Instance.Show();
        // Both delegate parameters take Callback; the compiler picks the overload whose parameter
        // type matches each delegate.
        DungRequestBehaviour.mApproveClanPvP.Request(false, thisData.reqId, Callback, Callback);
    }


    void Accept()
    {

        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mApproveClanPvP.Request(true, thisData.reqId, CallbackAccept, Callback);
    }

    void ClickClanAvatar()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mReadFullClanInfor.Request(string.Empty, thisData.clanId, CallbackShowData, CallBackError);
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
        SingletonPopup<UIWating>.Instance.Hide(result, null, "Clan");
        this.gameObject.SetActive(false);

    }
    void Callback(bool result)
    {
        if (result)
        {
            SingletonPopup<UIWating>.Instance.Hide("Done", null, "Clan");
            this.gameObject.SetActive(false);
        }
    }

    void CallbackAccept(bool result)
    {
        if (result)
        {
            this.gameObject.SetActive(false);
            // The row hides first, and InitClan runs only after the waiting popup has closed.
            SingletonPopup<UIWating>.Instance.Hide(() =>
            {
                Singleton<DungRequestBehaviour>.Instance.InitClan();

            });
        }
    }
}
