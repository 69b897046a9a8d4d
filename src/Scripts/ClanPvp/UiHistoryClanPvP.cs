/*
 * Drives one row of clan PvP match history. Show stores a ClanPvPHistory, writes win or lose for
 * both sides from its single win flag, numbers the match and downloads both players' avatars.
 * Tapping either avatar requests that user's profile and opens UIFriendLeaderboard once the
 * waiting popup closes.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;

public class UiHistoryClanPvP : MonoBehaviour
{
    public Image avatar;
    public Text resuft;

    public Image opAvatar;
    public Text opResult;

    
    public Text txtIndex;
    
    public Button btnAvatar;
    public Button btnOpAvatar;
    private ClanPvPHistory history;
    void Start()
    {
        // The listeners read history when clicked, not at Start, so they use whatever record Show
        // last stored.
        btnAvatar.onClick.AddListener(()=>{
            ClickAvatar(history.userId);
        });

        btnOpAvatar.onClick.AddListener(()=>{
            ClickAvatar(history.opUserId);
        });
    }

    public void Show(ClanPvPHistory history,int index)
    {
        this.history = history;
        // win is from this side's view, so the opponent always gets the opposite text.
        if (history.win)
        {
            resuft.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_win");
            opResult.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_lose");

        }
        else
        {
            resuft.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_lose");
            opResult.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_win");
        }
        // index is zero-based, so the first entry is passed as match 1 to the txt_match format.
        txtIndex.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_match",index + 1);



        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, history.userId);
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(opAvatar, history.opUserId);
    }

    private void ClickAvatar(string id)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        // The compiler binds each delegate parameter to the CallbackClickAvatar overload whose
        // parameter type fits it.
        DungRequestBehaviour.mProfileBehaviour.RequestData(id, CallbackClickAvatar, CallbackClickAvatar);
    }

    void CallbackClickAvatar(BraroTo.Message.Impl.GetUserScoreResponse result)
    {
        User user = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(result.user);
        SingletonPopup<UIWating>.Instance.Hide(() =>
            {
                SingletonPopup<UIFriendLeaderboard>.Instance.Show(user, avatar.sprite, false, result.rankGlobal, result.rankCountry);
            });
    }


    void CallbackClickAvatar(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();

    }
}
