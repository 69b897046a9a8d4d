/*
 * Renders one clan member row and carries out the row's actions. ShowUi fills the texts, the
 * avatar, the last-active label and the leader badge from a Clan.MemberInfo, and keeps that member
 * for later clicks. Start wires the kick and transfer buttons to confirm dialogs and the avatar to
 * a profile lookup. Each request goes through DungRequestBehaviour: UIWating is shown before the
 * request and hidden in that request's callbacks. The kick and transfer buttons appear only on
 * other members' rows, and only when the viewer is the clan leader.
 */
using System;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class ShowMemberInfor : MonoBehaviour
{
    public Image          avatar;
    public Text           name;
    public Text           point;
    public Text           gold;
    public Text           top;
    public Image          leader;
    public Button         kich;
    public Button         tranfer;
    private Button        btnAvatar;
    public Text           timeLastActive;
    public Image          stateUser;

    /// <summary>
    /// Set by ShowUi. ClicKAvatar, Kich and Comission all read member.userId, so ShowUi must run
    /// before any of them is clicked.
    /// </summary>
    private Clan.MemberInfo member;

    // Start is called before the first frame update
    private void Start()
    {
        // kich and tranfer are optional and checked for null, but avatar must carry a Button
        // component. Confirming the dialog runs Kich; the cancel action is null.
        if (kich != null)
        {
            kich.onClick.AddListener(() =>
            {
                SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt122"), Kich, null);
            });
        }

        // tranfer

        if (tranfer != null)
        {
            tranfer.onClick.AddListener(() =>
            {
                SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt123"), Comission, null);
            });
        }

        avatar.gameObject.GetComponent<Button>().onClick.AddListener(ClicKAvatar);
    }

    public void ClicKAvatar()
    {
        SingletonPopup<UIWating>.Instance.Show();
        // The same method name is passed twice. The compiler picks the GetUserScoreResponse
        // overload for success and the bool overload for failure.
        DungRequestBehaviour.mProfileBehaviour.RequestData(member.userId,
            CallbackClickAvatar,
            CallbackClickAvatar);
    }

    void CallbackClickAvatar(BraroTo.Message.Impl.GetUserScoreResponse result)
    {
        // The leaderboard popup opens only after the waiting overlay has hidden, and it reuses the
        // sprite already loaded into avatar.
        User user = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(result.user);
        SingletonPopup<UIWating>.Instance.Hide(() => { SingletonPopup<UIFriendLeaderboard>.Instance.Show(user, avatar.sprite, false, result.rankGlobal, result.rankCountry); });
    }

    /// <summary>
    /// On failure the overlay is just hidden, with no message.
    /// </summary>
    void CallbackClickAvatar(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();
    }

    public void ShowUi(Clan.MemberInfo memberInfor, int _top)
    {
        // time last active

        if (timeLastActive != null)
        {
            // An actTime of 0 hides the label. Otherwise the elapsed time is the TimeGoogle time
            // minus the converted timestamp, and the largest whole unit wins. For example, 90
            // minutes gives TotalDays 0.0625 and TotalHours 1.5, so the hours text shows 1 in
            // gray. Under one minute the row shows "clan_txt87" in green. stateUser must be
            // assigned whenever timeLastActive is.
            if (memberInfor.actTime != 0)
            {
                // Convert Timestamp to UTCtime
                System.DateTime convertTime = ItemManager.ConvertTimestampToUTCtime(memberInfor.actTime);
                // Calculator time
                TimeSpan timeOnline = Singleton<TimeFromToGoogle>.Instance.TimeGoogle() - convertTime;

                if (timeOnline.TotalDays >= 1)
                {
                    timeLastActive.text = Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt124", (int)timeOnline.TotalDays);
                    stateUser.color     = Color.gray;
                }
                else if (timeOnline.TotalHours >= 1)
                {
                    timeLastActive.text = Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt125", (int)timeOnline.TotalHours);
                    stateUser.color     = Color.gray;
                }
                else if(timeOnline.TotalMinutes >= 1)
                {
                    timeLastActive.text = Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt126", (int)timeOnline.TotalMinutes);
                    stateUser.color     = Color.green;
                }
                else
                {
                    timeLastActive.text = Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt87");
                    stateUser.color     = Color.green;
                }    

                timeLastActive.gameObject.SetActive(true);
            }
            else
            {
                timeLastActive.gameObject.SetActive(false);
            }
        }

        this.member = memberInfor;
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(this.avatar, memberInfor.userId);
        name.text  = memberInfor.name;
        point.text = member.point.ToString("N0");
        gold.text  = member.gold.ToString("N0");
        if (top != null)
        {
            // _top is zero-based, so index 0 is displayed as "1".
            top.text = (_top + 1).ToString();
        }

        if (GAMESTATE.idLeader == member.userId)
            leader.gameObject.SetActive(true);
        else
            leader.gameObject.SetActive(false);

        // kich visibility is set only inside the tranfer check, so a row that has tranfer must
        // also have kich.
        if (tranfer != null)
        {
            if (GAMESTATE.user_id == GAMESTATE.idLeader)
            {
                if (memberInfor.userId != GAMESTATE.user_id)
                {
                    tranfer.gameObject.SetActive(true);
                    kich.gameObject.SetActive(true);
                }
                else
                {
                    tranfer.gameObject.SetActive(false);
                    kich.gameObject.SetActive(false);
                }
            }
            else
            {
                tranfer.gameObject.SetActive(false);
                kich.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds a relative "/{id}/picture" path and adds a query only when an option is given. For
    /// example, id 123 with width 50 and type "square" gives
    /// "/123/picture?g&amp;width=50&amp;type=square", and no options give just "/123/picture".
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        var url = string.Format("/{0}/picture", facebookID);
        var query = width != null ? "&width=" + width.ToString() : string.Empty;
        query += height != null ? "&height=" + height.ToString() : string.Empty;
        query += type != null ? "&type=" + type : string.Empty;
        query += onlyURL ? "&redirect=false" : string.Empty;
        if (query != string.Empty)
            url = url + "?g" + query;
        return url;
    }

    /// <summary>
    /// Shows the overlay, then asks the server to remove this member. CallbackKich gets the bool
    /// result, and the shared Callback gets the string result.
    /// </summary>
    public void Kich()
    {
        Debug.Log("kich Action");
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mKichMember.Request(member.userId, CallbackKich, Callback);
    }

    public void Comission()
    {
        Debug.Log("Comission Action");
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mRelinquishLeader.Request(member.userId, CallbackComission, Callback);
    }

    /// <summary>
    /// Only a true result is handled: it shows the success text, logs analytics and deactivates
    /// this row.
    /// </summary>
    void CallbackKich(bool result)
    {
        Debug.Log("Kich Call BACk" + result);
        if (result)
        {
            SingletonPopup<UIWating>.Instance.Hide(Localization.LocalizationManager.Instance.GetLocalizedValue("txt_success"), null);
            Singleton<AnalysticManager>.Instance.KichUserClan();
            gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// On success, BackAction runs before the overlay hides. InitClan is called last, after the
    /// analytics event.
    /// </summary>
    void CallbackComission(bool result)
    {
        Debug.Log("Comission Call BACk" + result);
        if (result)
        {
            Singleton<ClanHomeManager>.Instance.BackAction();
            SingletonPopup<UIWating>.Instance.Hide(Localization.LocalizationManager.Instance.GetLocalizedValue("txt_success"), null);
            Singleton<AnalysticManager>.Instance.TranferLeaderClan();
            Singleton<DungRequestBehaviour>.Instance.InitClan();
        }
    }

    /// <summary>
    /// Shared string callback for kick and transfer. It hides the overlay and passes the returned
    /// text to Hide.
    /// </summary>
    void Callback(string result)
    {
        SingletonPopup<UIWating>.Instance.Hide(result, null);
    }
}
