/*
 * Handles a back action, from a UI click or from releasing Escape in Update, in one handler whose
 * behaviour is picked by the inspector-set type number. First, for every type, it plays the click
 * sound and returns early while certain static ItemManager flags are set. It then closes an open
 * reward panel instead of doing anything else. Most cases close the innermost open UI first, such
 * as the chat panel, the top of the PopupManager stack, a skin panel or the save-me dialog, and
 * only when nothing is left to close do they load another scene or ask to quit. State is shared
 * through static ItemManager, GameManager and RoomManager fields and through
 * PopupManager.popupStacks, which many cases inspect before they navigate.
 */
using System;
using ABIPlugins;
using UnityEngine;

/// <summary>
/// Derives from Singleton&lt;EventBackButton&gt;, so other code can reach the scene's back handler
/// through Instance; the type field decides which branch of HandlerClick runs.
/// </summary>
public class EventBackButton : Singleton<EventBackButton>
{
    /// <summary>
    /// Selects the switch case in HandlerClick; cases 0 to 21 are handled, and any other value only
    /// gets the shared sound, flag and reward-panel steps.
    /// </summary>
    public int type;
    /// <summary>
    /// Objects CloseObjInList may hide, checked in array order.
    /// </summary>
    public GameObject[] listObj;
    /// <summary>
    /// Read by cases 3 and 11 once the game is no longer Playing: when true, pressing back leaves
    /// the gameplay scene.
    /// </summary>
    public bool endGameSuccess;
    public SoundFollow sound;

    /// <summary>
    /// Hides only the first object in listObj whose own active flag is set and reports true; later
    /// active objects stay open until further calls. Returns false when none is active or the array
    /// is empty.
    /// </summary>
    private bool CloseObjInList()
    {
        for (int i = 0; i < listObj.Length; i++)
        {
            if (listObj[i].activeSelf)
            {
                listObj[i].SetActive(false);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Order matters throughout: blocking flags are tested before anything is closed, and each case
    /// returns right after closing one thing, so a press either closes one layer of UI or
    /// navigates, never both.
    /// </summary>
    public void HandlerClick()
    {
        // The click plays before the guards, so even an ignored press is heard; cases 15 to 21
        // call PlaySoundUI a second time.
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // While a gold-receive animation, the daily gift or the campaign-pass state is flagged,
        // back does nothing at all.
        if (ItemManager.isAnimGoldReceive)
        {
            return;
        }
        if (ItemManager.isShowDailyGift)
        {
            return;
        }
        if (ItemManager.isPassCampaign)
        {
            return;
        }
        // Open reward panels win over every type: the main reward panel closes first, then the
        // result panel, and the switch runs only when neither is active in the hierarchy (a panel
        // under an inactive parent counts as closed).
        if (UIRewardAll.instance.uiReward.activeInHierarchy)
        {
            UIRewardAll.instance.uiReward.SetActive(false);
        }
        else if (UIRewardAll.instance.uiRewardResult.activeInHierarchy)
        {
            UIRewardAll.instance.uiRewardResult.SetActive(false);
        }
        else
            switch (this.type)
            {
                //back on home
                case 0:
                    // Home order: an open chat panel closes first, spinning or chest opening
                    // blocks the press, staying in the spin view closes its about view, and the
                    // global waiting flag blocks next.
                    if (ChatPanelManager.Instance.isShowed)
                    {
                        ChatPanelManager.Instance.OnHideClick();
                        return;
                    }
                    if (HomeController.Instance.isSpinning)
                    {
                        return;
                    }
                    if (HomeController.Instance.isOpenChest)
                    {
                        return;
                    }
                    if (HomeController.Instance.isStaySpin)
                    {
                        SpinController.Instance.CloseAbout();
                        return;
                    }

                    if (GAMESTATE.isWaitting)
                        return;

                    // A true result from SequenceHidePopup ends the press, so quitting is only
                    // offered once no popup remains for it to close.
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    // The quit confirmation uses localized text; Application.Quit runs only from
                    // the confirm callback, and no cancel callback is passed.
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_quit_game), () =>
                    {
                        Application.Quit();
                    }, null, string.Empty);
                    break;
                //back on chose level, campaign map
                case 1:
                // Cases 1 and 4 share this code. The recommended-gun popup is closed first, but
                // only when a ship is recommended (nonzero) and a UIChooseLevel instance exists.
                case 4:
                    if (ItemManager.shipRecommend != 0 && UIChooseLevel.instance != null)
                    {
                        SingletonPopup<UIRecommnedGun>.Instance.ClickClose();
                        return;
                    }
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    // isBackSelectLV picks the destination: true returns to ChoseLevel, false to
                    // Home.
                    if (ItemManager.isBackSelectLV)
                    {
                        Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                    }
                    else
                    { 
                        Singleton<WaitScene>.Instance.LoadScene("Home");
                    }
                    break;
                //back espeacially on upgrade scene
                case 2:
                    // Upgrade screen: after popups, the three try-now values are reset to 0 on
                    // every press that gets this far, including one that only closes a skin panel.
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    ItemManager.skinTryNow = 0;
                    ItemManager.shipTryNow = 0;
                    ItemManager.miniShipTryNow = 0;
                    Debug.Log("Back");
                    // Skin panels are tested in the order 1, 2, 3, 5, 4, 6, 7, 8, 9, 10, and only
                    // the first active one is closed, with its number passed to CheckNameShip. For
                    // example, if skin5 and skin4 are both open, skin5 closes on this press and
                    // skin4 on the next.
                    if (IconPickUpgrade.Instance.skin1.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin1.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(1);
                    }
                    else if (IconPickUpgrade.Instance.skin2.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin2.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(2);
                    }
                    else if (IconPickUpgrade.Instance.skin3.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin3.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(3);
                    }
                    else if (IconPickUpgrade.Instance.skin5.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin5.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(5);
                    }
                    else if (IconPickUpgrade.Instance.skin4.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin4.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(4);
                    }
                    else if (IconPickUpgrade.Instance.skin6.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin6.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(6);
                    }
                    else if (IconPickUpgrade.Instance.skin7.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin7.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(7);
                    }
                    else if (IconPickUpgrade.Instance.skin8.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin8.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(8);
                    }
                    else if (IconPickUpgrade.Instance.skin9.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin9.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(9);
                    }
                    else if (IconPickUpgrade.Instance.skin10.activeInHierarchy)
                    {
                        IconPickUpgrade.Instance.uiUpgrade.HideUiMainSkin();
                        IconPickUpgrade.Instance.skin10.SetActive(false);
                        IconPickUpgrade.Instance.CheckNameShip(10);
                    }
                    else
                    {
                        // Reached only when no skin panel is open; this is the single path that
                        // leaves the upgrade scene.
                        if (ItemManager.isBackSelectLV)
                        {
                            Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                        }
                        else
                        {
                            Singleton<WaitScene>.Instance.LoadScene("Home");
                        }
                        // isInUpgrade is cleared only when the scene is actually being left, not
                        // when a skin panel closes.
                        ItemManager.isInUpgrade = false;
                    }

                    break;
                //back to home scene from game play scene
                case 3:
                    // Gameplay back: during the tutorial this whole branch is skipped, so the
                    // press has no effect beyond the shared steps.
                    if (!TSingleton<GameContext>.Instance.isTutorial)
                    {
                        // With the drone or booster popup flagged, back is ignored while a
                        // GameManager exists and no in-app dialog is showing; if the in-app dialog
                        // is showing, handling continues to the popup stack.
                        if (ItemManager.isShowUIDronePopup || ItemManager.isShowBoosterPopup)
                        {
                            if (GameManager.Instance != null && !ItemManager.isDialogInappShow)
                            {
                                return;
                            }
                        }
                        // The top popup is closed unless it is the pause popup: a DialogPauseAds
                        // resumes through ClickResume, and any other popup is hidden. Only one
                        // popup is handled per press, and a UIPause on top is left open and
                        // handled by the steps below.
                        if (PopupManager.Instance.popupStacks.Count > 0 && PopupManager.Instance.popupStacks.Peek().gameObject.GetComponent<UIPause>() == null)
                        {
                            if (PopupManager.Instance.popupStacks.Peek().gameObject.GetComponent<DialogPauseAds>() != null)
                            {
                                DialogPauseAds dia = PopupManager.Instance.popupStacks.Peek().gameObject.GetComponent<DialogPauseAds>();
                                dia.ClickResume();
                            }
                            else
                                PopupManager.Instance.popupStacks.Peek().Hide();
                            return;

                        }
                        Debug.Log("UNITYBUG VAO DAY 5");
                        // An active save-me dialog is skipped rather than closed, and the press
                        // ends there.
                        if (UIGameplay.instance.dialogSaveMe != null && UIGameplay.instance.dialogSaveMe.activeInHierarchy)
                        {
                            Debug.Log("UNITYBUG VAO DAY 6");
                            UISaveMe.instance.ClickSkip();
                            return;
                        }
                        Debug.Log("UNITYBUG VAO DAY 7");
                        // Once play has stopped, endGameSuccess decides between leaving the scene
                        // and staying.
                        if (GameManager.state != GameManager.State.Playing)
                        {
                            Debug.Log("UNITYBUG VAO DAY 8");
                            if (endGameSuccess)
                            {
                                Debug.Log("UNITYBUG VAO DAY 8");
                                // Floating cross ads are hidden before any scene change in the
                                // success path.
                                CrossAdsManager.Instance.HideFloatAds();
                                Debug.Log("UNITYBUG VAO DAY 9");

                                // An endless win goes to ChoseLevel before the popup check, so
                                // open popups do not delay it. The SaveGameNew preference is set
                                // to 0, and DailyQuestManager.isGoEndless is set before loading.
                                if (GameManager.Instance.isWinEndless)
                                {
                                    Debug.Log("UNITYBUG VAO DAY 10");
                                    PlayerPrefs.SetInt("SaveGameNew", 0);
                                    DailyQuestManager.isGoEndless = true;
                                    Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                                    return;
                                }

                                if (PopupManager.Instance.SequenceHidePopup())
                                    return;

                                Debug.Log("UNITYBUG VAO DAY 11");
                                // PvP matches leave the room first; the scene loads only inside
                                // the LeaveRoom callback, to the PvP home when a Config is set,
                                // otherwise to EndLessChose.
                                if (GameManager.Instance.multiPlayer || GameManager.Instance.fourPvP)
                                {
                                    Debug.Log("UNITYBUG VAO DAY 12");

                                    PvPGameFlowHandler.Instance.LeaveRoom(() =>
                                    {
                                        if (PvPGameFlowHandler.Instance.Config != null)
                                        {
                                            UIGameplay.LoadPvPHome(PvPGameFlowHandler.Instance.Config);
                                        }
                                        else
                                        {
                                            Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                                        }

                                    });
                                }
                                else
                                {
                                    Debug.Log("UNITYBUG VAO DAY 13");
                                    // Single-player matches return to Home.
                                    Singleton<WaitScene>.Instance.LoadScene("Home");
                                }
                            }
                            else
                            {
                                Debug.Log("UNITYBUG VAO DAY 14");
                                if (UIGameplay.instance.dialogSaveMe != null && UIGameplay.instance.dialogSaveMe.activeInHierarchy)
                                {
                                    Debug.Log("UNITYBUG VAO DAY 15");
                                    if (PopupManager.Instance.popupStacks.Count > 0)
                                    {
                                        PopupManager.Instance.popupStacks.Peek().Hide();
                                    }
                                    UISaveMe.instance.ResumeCountDown();

                                }
                            }
                        }
                        // While still Playing and nothing above consumed the press, SaveEndless
                        // runs on each back press; no scene change happens in that case.
                        if (GameManager.state == GameManager.State.Playing)
                        {
                            GameManager.Instance.SaveEndless();
                        }
                    }
                    break;
                case 5:
                    // Leaving is attempted only when RoomManager allows it; otherwise the press
                    // does nothing. The destination choice matches the one used by case 3.
                    if (RoomManager.isCanLeaveRoom)
                        PvPGameFlowHandler.Instance.LeaveRoom(() =>
                        {
                            if (PvPGameFlowHandler.Instance.Config != null)
                            {
                                UIGameplay.LoadPvPHome(PvPGameFlowHandler.Instance.Config);
                            }
                            else
                            {
                                Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                            }

                        });
                    break;
                //back from Chat button home
                case 6:
                    // Chat back is ignored when no NameUser is stored and FBManager reports no
                    // login.
                    if (PlayerPrefs.GetString("NameUser", string.Empty) == string.Empty && !SingletonGame<FBManager>.Instance.isLogin)
                    {
                        return;
                    }

                    // An open chat panel is hidden before popups are considered; Home loads only
                    // when neither is open.
                    if (ChatPanelManager.Instance.isShowed)
                    {
                        ChatPanelManager.Instance.OnHideClick();
                        return;
                    }

                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    Singleton<WaitScene>.Instance.LoadScene("Home");
                    break;
                //back from Tour Home
                case 7:
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    // The current CalcCPRange result is stored before loading Tournament; case 9
                    // compares against this stored value.
                    ItemManager.activeTourCP = RoomManager.CalcCPRange();
                    Singleton<WaitScene>.Instance.LoadScene("Tournament");
                    break;
                //back from Friend PvP
                case 8:
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    // The PvP home needs a Config; without one the player goes to EndLessChose.
                    if (PvPGameFlowHandler.Instance.Config != null)
                    {
                        UIGameplay.LoadPvPHome(PvPGameFlowHandler.Instance.Config);
                    }
                    else
                    {
                        Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    }
                    break;
                //back from tour scene league
                case 9:
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    // If the range has changed since case 7 stored it, TournamentLeague loads,
                    // otherwise ChoseLevel. For example, stored 2 and current 3 gives
                    // TournamentLeague, while stored 2 and current 2 gives ChoseLevel.
                    if (ItemManager.activeTourCP != RoomManager.CalcCPRange())
                    {
                        Singleton<WaitScene>.Instance.LoadScene("TournamentLeague");
                    }
                    else
                    {
                        Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                    }
                    break;
                case 10:
                    // Delegates the whole back action to Manager.Back when a Manager instance
                    // exists.
                    if (Singleton<Manager>.Instance != null)
                    {
                        Singleton<Manager>.Instance.Back();
                    }
                    break;
                //back from gameplay pvp event
                case 11:
                    // The popup-stack handling is the same as in case 3: one non-pause popup is
                    // resumed or hidden per press.
                    if (PopupManager.Instance.popupStacks.Count > 0 && PopupManager.Instance.popupStacks.Peek().gameObject.GetComponent<UIPause>() == null)
                    {
                        if (PopupManager.Instance.popupStacks.Peek().gameObject.GetComponent<DialogPauseAds>() != null)
                        {
                            DialogPauseAds dia = PopupManager.Instance.popupStacks.Peek().gameObject.GetComponent<DialogPauseAds>();
                            dia.ClickResume();
                        }
                        else
                            PopupManager.Instance.popupStacks.Peek().Hide();
                        return;
                    }
                    // After play stops, popups close first; the Event scene loads only on success,
                    // and a failed end leaves the player in place.
                    if (GameManager.state != GameManager.State.Playing)
                    {
                        if (PopupManager.Instance.SequenceHidePopup())
                            return;
                        if (endGameSuccess)
                        {
                            CrossAdsManager.Instance.HideFloatAds();
                            Singleton<WaitScene>.Instance.LoadScene("Event");
                        }
                    }
                    break;
                //back from Boss_World
                case 12:
                    // Boss world: an open reward list closes first; otherwise, after popups, Home
                    // loads directly through SceneManager, without WaitScene.
                    if (GameManagerBossWord.instance.listReward.activeInHierarchy)
                    {
                        GameManagerBossWord.instance.listReward.SetActive(false);
                    }
                    else
                    {
                        if (PopupManager.Instance.SequenceHidePopup())
                            return;
                        UnityEngine.SceneManagement.SceneManager.LoadScene("Home");
                    }
                    break;
                //back again when dame -> choose level
                case 13:
                    // Has no effect while Playing. totalDameInTurn is reset to 0 before
                    // BossWorldLoopy loads, so the next turn starts counting from zero.
                    if (GameManager.state != GameManager.State.Playing)
                    {
                        if (PopupManager.Instance.SequenceHidePopup())
                            return;

                        ItemManager.totalDameInTurn = 0;
                        Singleton<WaitScene>.Instance.LoadScene("BossWorldLoopy");
                    }
                    break;
                //back to EndlessChoose
                case 14:
                    // The WaitScene loading overlay is hidden on every press in this case, even
                    // one that only closes a popup.
                    Singleton<WaitScene>.Instance.HideLoading();
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    if (TSingleton<PvPGameFlowHandler>.Instance.Config != null)
                    {
                        UIGameplay.LoadPvPHome(PvPGameFlowHandler.Instance.Config);
                    }
                    else
                    {
                        Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    }
                    break;
                //CLICK PAUSE GAME
                case 15:
                    // Pause is refused while the state is WaitWin; otherwise UIPause.PauseActive
                    // opens the pause popup.
                    if (GameManager.state == GameManager.State.WaitWin)
                    {
                        return;
                    }

                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    SingletonPopup<UIPause>.Instance.PauseActive();
                    break;
                //back CLAN
                case 16:
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    // A UIWating popup on top blocks back entirely; any other top popup is hidden,
                    // and with an empty stack ClanHomeManager.BackAction runs.
                    if (PopupManager.Instance.popupStacks.Count > 0 && PopupManager.Instance.popupStacks.Peek().gameObject.GetComponent<UIWating>() != null)
                    {
                        return;
                    }

                    if (PopupManager.Instance.popupStacks.Count > 0)
                    {
                        PopupManager.Instance.popupStacks.Peek().Hide();
                    }
                    else
                        Singleton<ClanHomeManager>.Instance.BackAction();
                    break;
                //back from PvPChose
                case 17:
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    // pvpMode is reset to None before returning to EndLessChose.
                    ItemManager.pvpMode = PvPMode.None;
                    Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
                    break;
                //back ArenaHome
                case 18:
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    if (PopupManager.Instance.SequenceHidePopup())
                        return;
                    Singleton<WaitScene>.Instance.LoadScene("ArenaHome");
                    break;

                //back from ArenaChestHistorybackghome
                case 19:
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    // When a popup was closed, the remaining stack size is logged and the press
                    // ends.
                    if (PopupManager.Instance.SequenceHidePopup())
                    {
                        Debug.Log(PopupManager.Instance.popupStacks.Count);
                        return;
                    }
                    Singleton<WaitScene>.Instance.LoadScene("ClanHome");
                    break;
                //back from group ClanPvPChat
                case 20:
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    // Cases 20 and 21 hide the top popup directly instead of calling
                    // SequenceHidePopup; only with an empty stack does ClanPvPChat.ActionBack run
                    // (case 20) or ClanHome load (case 21).
                    if (PopupManager.Instance.popupStacks.Count > 0)
                    {
                        PopupManager.Instance.popupStacks.Peek().Hide();
                    }
                    else
                        Singleton<ClanPvPChat>.Instance.ActionBack();
                    break;
                //back from group ClanPvPClanBreak
                case 21:
                    Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    if (PopupManager.Instance.popupStacks.Count > 0)
                    {
                        PopupManager.Instance.popupStacks.Peek().Hide();
                    }
                    else
                        Singleton<WaitScene>.Instance.LoadScene("ClanHome");
                    break;
            }
    }

    /// <summary>
    /// Polls input every frame: releasing Escape runs the same handler as a click. On Android,
    /// Unity reports the system back button as Escape.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            HandlerClick();
        }
    }
}
