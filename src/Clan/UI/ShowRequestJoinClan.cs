/*
 * Shows one pending join request (name, cp, avatar) and sends an approve or reject for its reqId,
 * with the waiting overlay shown while the request runs. ShowInfor must run before either button
 * is pressed, since both read req.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowRequestJoinClan : MonoBehaviour
{
    [Header("Infor")]
    public Text  name;
    public Text  cp;
    public Image avatar;

    public Button btnAccept;
    public Button btnReject;


    private Clan.JoinClanReq req;

    // Start is called before the first frame update
    void Start()
    {
        btnAccept.onClick.AddListener(Accept);
        btnReject.onClick.AddListener(Reject);
    }

    public void ShowInfor(Clan.JoinClanReq joinClanReq)
    {
        this.req   = joinClanReq;
        name.text  = joinClanReq.name;
        cp.text    = joinClanReq.cp.ToString();
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, joinClanReq.userId);
    }

    void Reject()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mApproveJoinClan.Request(req.reqId, false, callback, callback);
        // The analytics event fires as soon as the request is sent, before any result comes back.
        Singleton<AnalysticManager>.Instance.HanddlerRequestJoinClan(false);
    }

    void Accept()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mApproveJoinClan.Request(req.reqId, true, callback, callback);
        Singleton<AnalysticManager>.Instance.HanddlerRequestJoinClan(true);
    }

    /// <summary>
    /// A true result hides the overlay and the row. A false result is not handled here.
    /// </summary>
    void callback(bool result)
    {
        if (result)
        {
            ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(null, string.Empty);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The string path always removes the row and passes the returned text to the overlay's Hide.
    /// </summary>
    void callback(string result)
    {
        gameObject.SetActive(false);
        ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(result, null);
    }
}
