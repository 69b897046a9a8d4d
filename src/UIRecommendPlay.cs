/*
 * Offers a suggestion to try a game mode. Show fills the title and content panel for the chosen
 * TypeRecommendPlay, stores a first-play flag in PlayerPrefs and remembers the type. ClickYes
 * hides the popup and then, in the hide callback, routes to that mode. ClickNo only hides the
 * popup.
 */
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIRecommendPlay : SingletonPopup<UIRecommendPlay>
{
    public Text txtTitle;
    public GameObject contentPVP, contentTournament, contentBossWorld, contentEvent, contentClan;
    public Button btnYes, btnNo;
    /// <summary>
    /// Read by ClickYes after hiding, so it must hold the type passed to the last Show.
    /// </summary>
    private TypeRecommendPlay typeShow;

    void Start()
    {
        btnYes.onClick.AddListener(ClickYes);
        btnNo.onClick.AddListener(ClickNo);
    }

    public void Show(TypeRecommendPlay typeShow)
    {
        this.typeShow = TypeRecommendPlay.Multi;
        // The first-play flag is written when the prompt is shown, not when the player accepts.
        switch (typeShow)
        {
            case TypeRecommendPlay.Multi:
                txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_multiplayer));
                contentPVP.SetActive(true);
                PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_PVP, 1);
                break;
            case TypeRecommendPlay.Tournament:
                txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_tournament));
                contentTournament.SetActive(true);
                PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_TOURNAMENT, 1);
                break;
            case TypeRecommendPlay.BossWorld:
                txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.btn_bossworld));
                contentBossWorld.SetActive(true);
                PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_BOSSWORLD, 1);
                break;
            case TypeRecommendPlay.Event:
                // Event has no localized name here, so the literal "Event" fills the title.
                txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, "Event");
                contentEvent.SetActive(true);
                PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_EVENT, 1);
                break;
            case TypeRecommendPlay.Clan:
                txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, LocalizationManager.Instance.GetLocalizedValue("txt_chat_clan"));
                contentClan.SetActive(true);
                PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_CLAN, 1);
                break;
        }

        // The switch reads the parameter rather than the field, so the field is assigned from it
        // here.
        this.typeShow = typeShow;
        Show(null);
    }

    private void ClickYes()
    {
        // Routing runs in the Hide callback, so the chosen mode opens once the popup has been
        // hidden.
        Hide(() =>
        {
            switch(typeShow)
            {
                case TypeRecommendPlay.Multi:
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    ChatHandler.Instance.Disconnected();
                    string result = string.Empty;
                    // Without a connection the multiplayer scene is not loaded, but the chat
                    // disconnect above has already run.
                    if (!RoomManager.CheckConnection())
                    {
                        return;
                    }
                    ItemManager.isHome = false;
                    Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    break;
                case TypeRecommendPlay.Tournament:
                    UIChooseLevel.instance.ClickTournament();                    
                    break;
                case TypeRecommendPlay.BossWorld:
                    BossWorldHomeController.instance.AddActionBtn();
                    break;
                case TypeRecommendPlay.Event:
                    EventController.instance.ClickEvent();
                    break;
                case TypeRecommendPlay.Clan:
                    HomeController.Instance.ClickClan();
                    break;
                default:
                    break;
            }
        });
    }

    private void ClickNo()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
}
