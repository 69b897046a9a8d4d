/*
 * Runs the client side of a PvP match as a GameManager subclass. On Start it fills the static
 * local playerData (ship and skill) and broadcasts it through PvPGameFlowHandler's GameDataChange
 * event, and the chat and replay methods re-broadcast that same record after each change. The flow
 * handler then calls back the overridden On... methods for match events, countdown ticks, roster
 * updates and bet changes. A win or loss goes through the difficulty controller, arena records,
 * history requests and the result dialog, then CheckAutoNextAction may schedule a replay, a jump
 * to chat or a return to the arena through IDelayCallback. State is shared through static
 * ItemManager flags, playerData and the countdown flags below.
 */
using System.Collections;
using System.Collections.Generic;
using ABIPlugins;
using BraroTo;
using BraroTo.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PvPGameManager : GameManager
{
    /// <summary>
    /// Activated on StartGame when assigned; left untouched otherwise.
    /// </summary>
    public GameObject vsAnimation;
    /// <summary>
    /// "Waiting for others" banner: shown by the ShowMsgWait methods and hidden on disconnect, win
    /// and lose; every use null-checks it, so scenes may leave it empty.
    /// </summary>
    public GameObject waitFinishMsg;
    /// <summary>
    /// Team mode only: rewritten on every roster update as "W" and a newline followed by the team's
    /// wave number.
    /// </summary>
    public Text waveTeamA;
    public Text waveTeamB;

    //Local PvP Player data

    public static PvPPlayerData playerData;

    /// <summary>
    /// One slot per seat, indexed by PvPPlayerData.localPosIndex; its length becomes maxPlayer, so
    /// the scene must hold exactly 2 or 4 slots for the result and waiting-room branches to act.
    /// </summary>
    public PVPPlayerInGame[] playerInGames;
    /// <summary>
    /// Set on StartGame and passed to every SetData call so slots can tell pre-match updates from
    /// in-match ones.
    /// </summary>
    protected bool isGameStarted = false;

    /// <summary>
    /// Only the values 2 and 4 are handled by the result and scene branches; any other count skips
    /// them.
    /// </summary>
    protected int maxPlayer;

    /// <summary>
    /// Shared by the start countdown and the end-of-match countdown; the two flags below decide
    /// which one owns the label.
    /// </summary>
    public TextMesh countDown;
    protected Coroutine mICountDown;

    [Header("PVP 4 Player Only")]
    public Transform leaderPlayerLayout;
    /// <summary>
    /// Indexed directly by the positionIndex passed to OnChangeLeaderEvent, so it needs an entry
    /// for every seat.
    /// </summary>
    public Transform[] leaderPlayerLayoutPositions;
    /// <summary>
    /// True while the start countdown is showing; blocks OnCountDownEndingMatchTickEvent from
    /// writing the label.
    /// </summary>
    protected bool isCountdownTick = false;
    /// <summary>
    /// Set once the ending countdown takes the label; afterwards non-empty start ticks are ignored.
    /// </summary>
    protected bool isCountdownEndingTick = false;

    /// <summary>
    /// Sends arena win/lose records; needs a PushPvPArenaBehaviour on the same GameObject,
    /// otherwise arena results have nothing to send through.
    /// </summary>
    BraroTo.PushPvPArenaBehaviour mPushPvPArenaBehaviour;

    public override void Awake()
    {
        // Fetched before base.Awake so the reference exists before any base initialisation runs.
        mPushPvPArenaBehaviour = GetComponent<PushPvPArenaBehaviour>();
        base.Awake();
    }

    public override void Start()
    {
        // Clears the per-turn drop counters left over from a previous match.
        for (int i = 0; i < GAMESTATE.turnDropSpaceShip.Length; i++)
        {
            GAMESTATE.turnDropSpaceShip[i] = 0;
        }
        maxPlayer = playerInGames.Length;
        // pvpRandomShip is zero-based while ownedShip is one-based: for pvpRandomShip 2, ownedShip
        // becomes 3 and the skill is read for index 2.
        if (ItemManager.IsPVPRandomShip())
        {
            playerData.ownedShip = ItemManager.pvpRandomShip + 1;
            playerData.shipSkill = RoomManager.GetSkillSpaceShip(playerData.ownedShip - 1);
        }
        else
        {
            // Without a random ship the first ship is forced (ownedShip 1, skill index 0).
            playerData.ownedShip = 1;
            playerData.shipSkill = RoomManager.GetSkillSpaceShip(0);
        }
        // Broadcast after the ship is set so opponents receive the final ship and skill.
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, playerData);

        GameManager.state = GameManager.State.StartGame;
        // Must run after the PvP flags are known, because full-skill mode changes the drone count.
        CheckAvaiableMini();
    }

    /// <summary>
    /// Marks the local player as wanting to chat after the match and re-sends the whole record;
    /// opponents react to the flag in OnSomePlayerDataChangeEvent.
    /// </summary>
    public override void RegisterGoChat()
    {
        playerData.chatAfterMacth = true;
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, playerData);
    }

    /// <summary>
    /// Same pattern as RegisterGoChat, for the replay request flag.
    /// </summary>
    public override void RegisterReplay()
    {
        playerData.replayAfterMath = true;
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, playerData);
    }

    /// <summary>
    /// A non-zero chatCode is shown as a short-chat bubble by every client through
    /// OnSomePlayerDataChangeEvent; zero means no message.
    /// </summary>
    public override void SendShortChat(int chatCode)
    {
        playerData.chatCode = chatCode;
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, playerData);
    }

    /// <summary>
    /// Counts usable drones over ids 1..MAX_DRONE: in full-skill mode every id counts, so the
    /// result equals MAX_DRONE; otherwise only ids whose GetMiniShip value is 1 count.
    /// </summary>
    protected void CheckAvaiableMini()
    {
        ItemManager.countAvaiableMini = 0;
        for(int i = 1; i <= SyncDataUtil.MAX_DRONE; ++i)
        {
            if (ItemManager.isPvpFullSkill)
            {
                ItemManager.countAvaiableMini++;
            }
            else if(Singleton<ItemManager>.Instance.GetMiniShip(i) == 1)
            {
                ItemManager.countAvaiableMini++;
            }
        }
    }

    ///////////
    public override bool IsLoseSoFarCompareWithLeader(PvPPlayerData player, PvPPlayerData leader)
    {
        // Team mode looks only at the wave gap: leader on wave 10 and player on wave 4 gives 6, so
        // the player is behind.
        if (pvpTeam)
        {
            if (leader.wave - player.wave >= 6)
            {
                return true;
            }
            return false;
        }
        else
        {
            // Solo mode also needs both players past 30 units of matchTime, so an early 6-wave gap
            // does not count yet.
            if (leader.wave - player.wave >= 6 && player.matchTime > 30 && leader.matchTime > 30)
            {
                return true;
            }
            return false;
        }
        
    }

    /// <summary>
    /// Accepts every reported opponent win without checking it.
    /// </summary>
    public override bool IsValidOpponentWinResult(PvPPlayerData winPlayer, PvPPlayerData localPlayer)
    {
        return true;
    }

    /// <summary>
    /// Chooses what happens after a 2-player result, in priority order: replay, then chat, then
    /// arena return; when none applies the stored opponent chat id is cleared.
    /// </summary>
    private void CheckAutoNextAction()
    {
        InGameChatManager.Instance.HideControlButton();

        if (InGameChatManager.Instance.IsReplayAfterMatch())
        {
            // The 5-second delay leaves the result dialog on screen before the replay starts.
            StartCoroutine(IDelayCallback(5f, () =>
            {
                var config = TSingleton<PvPGameFlowHandler>.Instance.Config;

                // Password rooms with exactly 2 players must pass ValidateBeforePlay again before
                // replaying; a failed check leaves the room instead.
                if (!string.IsNullOrEmpty(config.password) && config.maxPlayer == 2)
                {
                    RequestMananger.ValidateBeforePlay((ok) =>
                    {
                        if (ok)
                        {
                            TSingleton<PvPGameFlowHandler>.Instance.Replay();
                        }
                        else
                        {
                            LeaveRoomAndGoPvPHome();
                        }
                    });
                }
                else
                {
                    TSingleton<PvPGameFlowHandler>.Instance.Replay();
                }                
            }));
        }
        else if (InGameChatManager.Instance.IsGoChatAfterMatch())
        {
            // The opponent's chat sender id is saved in PlayerPrefs and fromChat is set before the
            // chat scene loads, so that scene can open the right conversation.
            StartCoroutine(IDelayCallback(4f,
                () =>
                {
                    TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
                    {
                        ItemManager.fromChat = true;
                        PlayerPrefs.SetString("OptId", InGameChatManager.Instance.optChatSenderId); 
                        Singleton<WaitScene>.Instance.LoadScene("EndlessChose");
                    });
                
                }));
        }
        else if (ItemManager.pvpMode == PvPMode.PVPArena)
        {
            // Arena matches return to the arena home after 5 seconds when neither replay nor chat
            // was requested.
            StartCoroutine(IDelayCallback(5f,
                 () =>
                 {
                     TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
                     {
                         Singleton<WaitScene>.Instance.LoadScene("ArenaHome");
                     });

                 }));
        }
        else
        {
            PlayerPrefs.SetString("OptId", string.Empty);
        }
    }

    /// <summary>
    /// Undoes the temporary PvP modes: full-skill is turned off and the Super League skin restored,
    /// the random ship is reset, and arena mode returns to None. Static so other screens can call
    /// it too.
    /// </summary>
    public static void CheckResetPVPMode() 
    {
        if (ItemManager.isPvpFullSkill)
        {
            ItemManager.isPvpFullSkill = false;
            ItemManager.EnableSkinSuperLeague();
        }
        ItemManager.CheckResetPVPRandomShip();
        if (ItemManager.pvpMode == PvPMode.PVPArena)
        {
            ItemManager.pvpMode = PvPMode.None;
        }
    }

    /// <summary>
    /// Central handler for match lifecycle events raised by the flow handler; each case shows its
    /// own dialog or scene change.
    /// </summary>
    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
        string alertText = string.Empty;

        Debug.Log("OnGameFlowEvent: " + eventType.ToString());
        switch (eventType)
        {
            // Both cases hide the local Player object so it stops playing, reset the PvP modes,
            // and wait for the player to confirm before leaving.
            case PvPGameFlowEvent.Disconnected:
            case PvPGameFlowEvent.MatchEndedWhileInBackground:
                Player p = FindObjectOfType<Player>();
                if (p != null)
                {
                    p.gameObject.SetActive(false);
                }
                CheckResetPVPMode();
                ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                    TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.popup_disconnected), null, () => 
                {
                    // A clan 1v1 match requests the Home scene first and then leaves the room with
                    // an empty callback; every other type leaves and returns to the PvP home.
                    if (TSingleton<PvPGameFlowHandler>.Instance.Config.pvpType == PVPType.PvP1vs1Clan)
                    {
                        Singleton<WaitScene>.Instance.LoadScene("Home");
                        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
                        {

                        });
                    }
                    else
                    {
                        LeaveRoomAndGoPvPHome();
                    }
                });
                if(waitFinishMsg != null)
                {
                    waitFinishMsg.SetActive(false);
                }
                break;

            case PvPGameFlowEvent.StartGameFailed:
                alertText = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_start_game_failed);
                ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(alertText, null, () => {
                    LeaveRoomAndGoPvPHome();
                });
                break;

            case PvPGameFlowEvent.StartGame:
                // Set before StartEndless so the roster updates that follow already report a
                // started game.
                isGameStarted = true;
                SingletonGame<LevelManager>.Instance.StartEndless();
                if(TSingleton<PvPGameFlowHandler>.Instance.Config.pvpType == PVPType.PVP1vs1ClanTour)
                {
                    // Clan tournament matches also send a begin request.
                    DungRequestBehaviour.mBeginClanTour.Request();
                }
                if (vsAnimation != null)
                {
                    vsAnimation.SetActive(true);
                }

                break;

            case PvPGameFlowEvent.LoseGame:
                Debug.LogError("LoseGame ---- ");
                // The difficulty controller only tracks solo matches; its argument says whether
                // the match was 1v1.
                if(!pvpTeam)
                {
                    TSingleton<PVPDifficultController>.Instance.Lose(maxPlayer == 2);
                }
                // Arena bookkeeping, history, the dialog and the auto-next step run only for
                // 2-player matches; 4-player matches only show their own dialog.
                if (maxPlayer == 2)
                {
                    ItemManager.testReplay = true;
                    if(ItemManager.pvpMode == PvPMode.PVPArena)
                    {
                        PVPArenaControler ac = new PVPArenaControler();
                        ac.LoseArena();
                        var record = GetArenaUserData(ac);
                        mPushPvPArenaBehaviour.Request(record, null);

                        // An arena loss resets the win counters used by daily quests and the
                        // consecutive-win achievement.
                        DailyQuestManager.countPVPWin = 0;
                        AchivermentManager.timeWinPVPConsecutive = 0;
                        Singleton<AchivermentManager>.Instance.UpdateData();
                        //Daily Quest
                        DailyQuestManager.UpdateData(1, TypeDailyQuest.PVP, 25);
                    }

                    SendPvPHistory(TSingleton<PvPGameFlowHandler>.Instance.Config, false);

                    ShowLoseMulti();
                    CheckAutoNextAction();
                }
                if (maxPlayer == 4)
                {
                    ShowLose4Multi();
                }

                if (waitFinishMsg != null)
                {
                    waitFinishMsg.SetActive(false);
                }

                // Sent for every player count, unlike SendPvPHistory, which is only sent in
                // 2-player matches.
                SendUserPvPHistory(false);

                break;

            case PvPGameFlowEvent.WinGame:
                if (!pvpTeam)
                {
                    // Mirrors LoseGame, except the arena win counters are increased instead of
                    // reset.
                    TSingleton<PVPDifficultController>.Instance.Win(maxPlayer == 2);
                }
                if (maxPlayer == 2)
                {
                    ItemManager.testReplay = true;
                    if (ItemManager.pvpMode == PvPMode.PVPArena)
                    {
                        PVPArenaControler ac = new PVPArenaControler();
                        ac.WinArena();
                        var record = GetArenaUserData(ac);
                        mPushPvPArenaBehaviour.Request(record, null);
                        DailyQuestManager.countPVPWin++;
                        AchivermentManager.timeWinPVPConsecutive++;
                        Singleton<AchivermentManager>.Instance.UpdateData();
                        //Daily Quest
                        DailyQuestManager.UpdateData(1, TypeDailyQuest.PVP, 25);
                    }
                    SendPvPHistory(TSingleton<PvPGameFlowHandler>.Instance.Config, true);
                    ShowWinMulti();
                    CheckAutoNextAction();
                }

                if (maxPlayer == 4)
                {
                    ShowWin4Multi();
                }

                if (waitFinishMsg != null)
                {
                    waitFinishMsg.SetActive(false);
                }

                SendUserPvPHistory(true);

                break;

            // Picks the waiting-room scene: RoomPVP2 for 2 players; for 4 players, RoomPvPTeam in
            // team mode and RoomPvP otherwise.
            case PvPGameFlowEvent.LoadingWaitingRoom:
                if (maxPlayer == 2)
                {
                    Singleton<WaitScene>.Instance.LoadScene("RoomPVP2");
                }
                if (maxPlayer == 4)
                {
                    if (pvpTeam)
                    {
                        Singleton<WaitScene>.Instance.LoadScene("RoomPvPTeam");
                    }
                    else
                    {
                        Singleton<WaitScene>.Instance.LoadScene("RoomPvP");
                    }
                }
                break;

            case PvPGameFlowEvent.WaitOptLoadingTimeOut:
                // Drops the chat channel state when the match was entered from chat, since that
                // link no longer applies.
                if (ItemManager.fromChat)
                {
                    ItemManager.pwmChannelInfo = null;
                    ChatHandler.Instance.UnsubscribeDefaultChannels();
                }

                var pvpConfig = TSingleton<PvPGameFlowHandler>.Instance.Config;
                // When the player can still afford the same bet and the match is neither clan 1v1
                // nor arena, the dialog offers quick play against someone else; otherwise only the
                // timeout notice is shown.
                if (((pvpConfig.betType == BetType.Gold && Singleton<GoldInapp>.Instance.CheckGold(pvpConfig.bet))
                    || (pvpConfig.betType == BetType.Crystal && Singleton<GoldInapp>.Instance.CheckCrystal(pvpConfig.bet)))
                    && pvpConfig.pvpType != PVPType.PvP1vs1Clan && pvpConfig.pvpType != PVPType.PVPArena)
                {
                    alertText = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_wait_one_player_timeout_find);
                    ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(alertText, () =>
                    {
                        TSingleton<PvPGameFlowHandler>.Instance.QuickPlayOther();

                    }, () => {
                        // The decline path repeats the full-skill and random-ship part of
                        // CheckResetPVPMode before leaving.
                        if (ItemManager.isPvpFullSkill)
                        {
                            ItemManager.isPvpFullSkill = false;
                            ItemManager.EnableSkinSuperLeague();
                        }
                        ItemManager.CheckResetPVPRandomShip();

                        LeaveRoomAndGoPvPHome();
                    });
                }
                else
                {
                    // Modes are reset before the dialog appears, so they are already cleared
                    // whatever the player does next.
                    CheckResetPVPMode();

                    alertText = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_wait_one_player_timeout);
                    ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(alertText, null, () =>
                    {
                        if (pvpConfig.pvpType != PVPType.PvP1vs1Clan)
                        {
                            LeaveRoomAndGoPvPHome();
                        }
                        else
                        {
                            // In clan 1v1 the waiting player is recorded as the winner and the
                            // clan history is stored before ClanHome loads.
                            TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
                            {
                                Debug.Log("load scene Home ++++++++++++++");
                                GAMESTATE.dataEndClanPvP.win = true;
                                DungRequestBehaviour.mStoreClanPvPHistory.Request(GAMESTATE.dataEndClanPvP);

                                Singleton<WaitScene>.Instance.LoadScene("ClanHome");
                            });
                        }
                    });
                }
                break;

            case PvPGameFlowEvent.ReplayTimeOut:
                // Only a notice; the confirm callback is empty, so the player stays where they
                // are.
                CheckResetPVPMode();
                alertText = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_replay_timeout");
                ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(alertText, null, () =>
                {
                });
                break;

            case PvPGameFlowEvent.LoadGamePlayFaildCauseTimeOut:
                CheckResetPVPMode();
                alertText = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_load_game_timeout);
                ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(alertText, null, () =>
                {
                    LeaveRoomAndGoPvPHome();
                });
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// Builds and sends the local player's match record: bet, type, match id, own profile and the
    /// point change, followed by one entry per opponent.
    /// </summary>
    public void SendUserPvPHistory(bool win)
    {
        PvPGameFlowHandler pvpHandler = TSingleton<PvPGameFlowHandler>.Instance;
        PvPGameConfig config = pvpHandler.Config;

        PvPUserHistory history = new PvPUserHistory();
        history.bet = config.bet;
        history.betType = config.betType;
        history.pvpId = pvpHandler.PVPController.privateKey.ToString();
        history.pvpType = config.pvpType;

        string localUserId = string.Empty;
        // The same id helper used by GetArenaUserData, so both records carry the same user id.
        AlriRelPvPLeaderBoard.GetOrRandomUserId(ref localUserId);

        history.id = localUserId;
        history.name = PlayerPrefs.GetString("NameUser", "NoName");
        history.playTime = pvpHandler.TotalMatchTime;
        history.win = win;
        history.countryCode = PlayerPrefs.GetString("countryCode", "empty");
        history.cp = PlayerPrefs.GetInt("CombatPower");
        history.bestSpaceShip = GAMESTATE.Us.h;

        history.opIds = new List<string>();
        history.opNames = new List<string>();
        history.opCountryCode = new List<string>();
        history.opBestSpaceShip = new List<int>();
        history.opCp = new List<int>();

        // winPointEnd and losePointEnd come from RoomManager as the rating change already worked
        // out for this result.
        if (win)
        {
            history.change = RoomManager.winPointEnd;
        }
        else
        {
            history.change = RoomManager.losePointEnd;
        }

        // Opponents who disconnected come first. The best ship is the last entry of unlockedShips,
        // so for {1, 3, 5} it is 5.
        ArrayList disconnectedPlayers = pvpHandler.PVPController.DisconnectedPlayer;
        for(int i = 0; i < disconnectedPlayers.Count; ++i)
        {
            PvPPlayerData playerData = (PvPPlayerData)disconnectedPlayers[i];
            history.opIds.Add(playerData.id);
            history.opNames.Add(playerData.name);
            history.opCountryCode.Add(playerData.countryCode);
            history.opCp.Add(playerData.cp);
            history.opBestSpaceShip.Add(playerData.unlockedShips[playerData.unlockedShips.Length - 1]);
        }

        PvPPlayerData[] players = pvpHandler.PVPController.CachedPlayerDatas;
        // Starts at 1, skipping cached slot 0. Empty slots are skipped, and a player without
        // unlockedShips adds no ship, so opBestSpaceShip can hold fewer entries than opIds.
        for (int i = 1; i < players.Length; ++i)
        {
            if(players[i] != null)
            {
                history.opIds.Add(players[i].id);
                history.opNames.Add(players[i].name);
                history.opCountryCode.Add(players[i].countryCode);
                history.opCp.Add(players[i].cp);
                if(players[i].unlockedShips != null)
                {
                    history.opBestSpaceShip.Add(players[i].unlockedShips[players[i].unlockedShips.Length - 1]);
                }
            }   
        }

        DungRequestBehaviour.mPushUserPvPHistory.Request(history);
    }

    /// <summary>
    /// Stores the short bet history; only 2-player matches name an opponent (cached slot 1, or an
    /// empty id if that slot is null).
    /// </summary>
    public void SendPvPHistory(PvPGameConfig config, bool win)
    {
        PvPGameFlowHandler pvpHandler = TSingleton<PvPGameFlowHandler>.Instance;

        string otherUserId = string.Empty;
        if (config.maxPlayer == 2)
        {
            PvPPlayerData[] players = pvpHandler.PVPController.CachedPlayerDatas;
            otherUserId = players[1] != null ? players[1].id : string.Empty;
        } 
        
        PvPHistory history = PvPHistory.Parse(otherUserId,
            config.betType,
            config.bet,
            win);
        Singleton<RequestMananger>.Instance.StorePvPHistoryBehaviour.Request(history, null);
    }

    /// <summary>
    /// Builds the arena leaderboard entry from the controller: lose takes the remaining hearts and
    /// win the total wins.
    /// </summary>
    private PvPArenaRecord GetArenaUserData(PVPArenaControler ac)
    {
        var record = new PvPArenaRecord();
        record.countryCode = TSingleton<FlagManager>.Instance.GetMyContryCode();
        string userId = string.Empty;
        AlriRelPvPLeaderBoard.GetOrRandomUserId(ref userId);

        record.id = userId;
        record.lose = ac.GetRemainHeart();
        record.win = ac.GetTotalWin();
        record.nickname = PlayerPrefs.GetString("NameUser", "NoName");
        record.userId = GAMESTATE.user_id;
        return record;
    }

    /// <summary>
    /// Waits with WaitForSeconds, which uses scaled time, so a paused timeScale also delays the
    /// callback; a null callback is skipped.
    /// </summary>
    IEnumerator IDelayCallback(float delay, System.Action callback)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Leaves the room, then picks the destination: the PvP home of the current config if there is
    /// one, otherwise the arena home in arena mode, otherwise the endless selection scene.
    /// </summary>
    protected void LeaveRoomAndGoPvPHome()
    {
        Debug.LogError("LeaveRoomAndGoPvPHome");
        Debug.LogError("ItemManager.pvpMode " + ItemManager.pvpMode);
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
        {
            if(TSingleton<PvPGameFlowHandler>.Instance.Config != null)
            {
                UIGameplay.LoadPvPHome(TSingleton<PvPGameFlowHandler>.Instance.Config);
            }
            else if (ItemManager.pvpMode == PvPMode.PVPArena)
            {
                Singleton<WaitScene>.Instance.LoadScene("ArenaHome");
            }
            else
            {
                Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
            }
            
        });
    }
    
    /// <summary>
    /// An empty value ends the start countdown: the flag is cleared and the label emptied even
    /// while the ending countdown owns it. Non-empty ticks are dropped once the ending countdown
    /// has started.
    /// </summary>
    public override void OnCountDownTickEvent(string remainTimeInSeconds)
    {
        if (string.IsNullOrEmpty(remainTimeInSeconds))
        {
            isCountdownTick = false;
            countDown.text = remainTimeInSeconds;
            return;
        }

        if (isCountdownEndingTick) return;

        isCountdownTick = true;
        countDown.text = remainTimeInSeconds;
    }

    public override void OnCountDownEndMatchTickEvent(string remainTimeInSeconds)
    {
        // Only forwards the remaining match time to the TimeController display.
        Singleton<TimeController>.Instance.UpdatePvPRemainTime(remainTimeInSeconds);
    }

    public override void OnCountDownEndingMatchTickEvent(string remainTimeInSeconds)
    {
        // Ignored while the start countdown is still running, so the two countdowns never write
        // the label alternately.
        if (isCountdownTick) return;
        isCountdownEndingTick = true;
        countDown.text = remainTimeInSeconds;
        Debug.Log("OnCountDownEndingMatchTickEvent ....");
    }

    public void SetDataForPlayerPos()
    {
    }

    public void SetAllDisconnectStatus()
    {
        
    }

    /// <summary>
    /// Applies a roster update to the seat slots: disconnected players' slots are emptied first,
    /// then each non-null entry is written to the slot at its localPosIndex, so a later entry for
    /// the same slot wins.
    /// </summary>
    public override void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace, ArrayList disconnectedPlayers = null)
    {

        if(pvpTeam)
        {
            if (disconnectedPlayers != null && disconnectedPlayers.Count > 0)
            {
                for (int i = 0; i < disconnectedPlayers.Count; ++i)
                {
                    PvPPlayerData data = (PvPPlayerData)disconnectedPlayers[i];
                    playerInGames[data.localPosIndex].SetData(null, isGameStarted);
                }
            }

            for (int i = 0; i < listPlayerDatas.Length; i++)
            {
                if (listPlayerDatas[i] != null)
                {
                    playerInGames[listPlayerDatas[i].localPosIndex].SetData(listPlayerDatas[i], isGameStarted);
                    // In team mode seats 0 and 1 get no skin events; every other seat is
                    // subscribed.
                    if (listPlayerDatas[i].localPosIndex != 0 && listPlayerDatas[i].localPosIndex != 1)
                    {
                        playerInGames[listPlayerDatas[i].localPosIndex].OpponentPVPSkinStartEvent = this.OpponentPVPSkinStartEvent;
                        playerInGames[listPlayerDatas[i].localPosIndex].OpponentPVPSkinEndEvent = this.OpponentPVPSkinEndEvent;
                    }
                }
            }

            // The cast requires the team flow handler whenever pvpTeam is set.
            PVPTeamGameFlowHandler pvpHandler = (PVPTeamGameFlowHandler)TSingleton<PvPGameFlowHandler>.Instance.PVPController;
            int waveTeamAValue = pvpHandler.GetMyTeamAWave();
            int waveTeamBValue = pvpHandler.GetTeamOptWave();
            waveTeamA.text = "W\n" + waveTeamAValue;
            waveTeamB.text = "W\n" + waveTeamBValue;
        }
        else
        {
            if (disconnectedPlayers != null && disconnectedPlayers.Count > 0)
            {
                for (int i = 0; i < disconnectedPlayers.Count; ++i)
                {
                    PvPPlayerData data = (PvPPlayerData)disconnectedPlayers[i];
                    playerInGames[data.localPosIndex].SetData(null, isGameStarted);
                }
            }

            for (int i = 0; i < listPlayerDatas.Length; i++)
            {
                if (listPlayerDatas[i] != null)
                {
                    playerInGames[listPlayerDatas[i].localPosIndex].SetData(listPlayerDatas[i], isGameStarted);
                    // In solo mode opponents get the skin events, and their chat, replay and
                    // short-chat flags are passed to the chat manager every time a record arrives
                    // with them set.
                    if (!listPlayerDatas[i].isLocalPlayer)
                    {
                        playerInGames[listPlayerDatas[i].localPosIndex].OpponentPVPSkinStartEvent = this.OpponentPVPSkinStartEvent;
                        playerInGames[listPlayerDatas[i].localPosIndex].OpponentPVPSkinEndEvent = this.OpponentPVPSkinEndEvent;
                        if (listPlayerDatas[i].chatAfterMacth)
                        {
                            InGameChatManager.Instance.OpponentRegisterGoChat(listPlayerDatas[i].chatSenderID);
                        }
                        if (listPlayerDatas[i].replayAfterMath)
                        {
                            InGameChatManager.Instance.OpponentRegisterReplay();
                        }
                        if(listPlayerDatas[i].chatCode != 0)
                        {
                            InGameChatManager.Instance.ShowOptShortChat(listPlayerDatas[i].chatCode);
                        }
                    }
                    else
                    {
                        // The local player's own short chat is echoed back from the synced record
                        // rather than shown at send time.
                        if (listPlayerDatas[i].chatCode != 0)
                        {
                            InGameChatManager.Instance.ShowMyShortChat(listPlayerDatas[i].chatCode);
                        }
                    }
                }
            }
        }
        
    }

    public void OpponentPVPSkinStartEvent(int ship)
    {
    }

    public void OpponentPVPSkinEndEvent(int ship)
    {
    }

    /// <summary>
    /// Applies a bet change to the wallet: a positive amount is booked as collected and anything
    /// else (negative or zero) as spent. Clan 1v1 uses the PvPClan sources. For example, -100 gold
    /// in a normal match calls UpdateGold(-100, SpendGold.PvP).
    /// </summary>
    public override void OnSubOrAddBetEvent(int betAmount, BetType type)
    {
        PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
        if(config.pvpType != PVPType.PvP1vs1Clan)
        {
            BPDebug.LogMessage("OnSubOrAddBetEvent: betAmount =" + betAmount + "BetType = " + type.ToString(), false);
            if (type == BetType.Crystal)
            {
                if (betAmount > 0)
                {
                    Singleton<GoldInapp>.Instance.UpdateCrystal(betAmount, CollectCrystal.PvP);
                }
                else
                {
                    Singleton<GoldInapp>.Instance.UpdateCrystal(betAmount, SpendCrystal.PvP);
                }
            }
            else
            {
                if (betAmount > 0)
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(betAmount, CollectGold.PvP);
                }
                else
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(betAmount, SpendGold.PvP);
                }
            }
        }
        else
        {
            if (type == BetType.Crystal)
            {
                if (betAmount > 0)
                {
                    Singleton<GoldInapp>.Instance.UpdateCrystal(betAmount, CollectCrystal.PvPClan);
                }
                else
                {
                    Singleton<GoldInapp>.Instance.UpdateCrystal(betAmount, SpendCrystal.PvPClan);
                }
            }
            else
            {
                if (betAmount > 0)
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(betAmount, CollectGold.PvPClan);
                }
                else
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(betAmount, SpendGold.PvPClan);
                }
            }
        }
    }

    public override bool IsFirstHigherSecondResult(PvPPlayerData first, PvPPlayerData second)
    {
        // Ranks by wave first, then by higher waveTime, then by lower matchTime. With both on wave
        // 5, waveTime 20 beats 15; if all three values are equal the result is false.
        if (first.wave > second.wave ||
            (first.wave == second.wave && first.waveTime > second.waveTime) ||
            (first.wave == second.wave && first.waveTime == second.waveTime
            && first.matchTime < second.matchTime))
        {
            return true;
        }
        return false;
    }

    public override void OnChangeLeaderEvent(int positionIndex)
    {
        if (leaderPlayerLayout != null)
        {
            // Moves the leader marker to the seat's anchor; skipped when no layout is assigned
            // (2-player scenes).
            leaderPlayerLayout.position = leaderPlayerLayoutPositions[positionIndex].position;
        }
    }
    
    /// <summary>
    /// Same banner as ShowMsgWaitWhileCountdownResult; both only toggle waitFinishMsg.
    /// </summary>
    public override void ShowMsgWaitOptPlaying(bool active)
    {
        if (waitFinishMsg != null)
        {
            waitFinishMsg.SetActive(active);
        }
    }

    public override void ShowMsgWaitWhileCountdownResult(bool active)
    {
        if(waitFinishMsg != null)
        {
            waitFinishMsg.SetActive(active);
        }
    }

    /// <summary>
    /// Updates the replay countdown text on the open result dialog and times the replay out when it
    /// reaches 0; arena matches are skipped because they have no replay.
    /// </summary>
    public override void OnReplayDelayCountdownTick(int remainSecond)
    {
        MultiDialogWinLose dialogWinLose = FindObjectOfType<MultiDialogWinLose>();
        if (dialogWinLose != null && ItemManager.pvpMode != PvPMode.PVPArena)
        {
            if(dialogWinLose.replay != null)
            {
                string replayString = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_replay_available_x", remainSecond, null);
                dialogWinLose.replay.text = replayString;
            }

            if (remainSecond == 0)
            {
                dialogWinLose.ReplayTimeOut();
            }
        }
    }

    /// <summary>
    /// When the last opponent leaves, replay is closed at once and the text explains why: the
    /// singular message for 2-player rooms and the all-left message otherwise.
    /// </summary>
    public override void OnLastOptHasLeaveRoom()
    {
        MultiDialogWinLose dialogWinLose = FindObjectOfType<MultiDialogWinLose>();
        if (dialogWinLose != null && ItemManager.pvpMode != PvPMode.PVPArena && dialogWinLose.replay != null)
        {
            dialogWinLose.ReplayTimeOut();
            string haveLeaveString;
            if(TSingleton<PvPGameFlowHandler>.Instance.PVPController.Config.maxPlayer == 2)
            {
                haveLeaveString = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("pvp_one_player_left_room");
            }
            else
            {
                haveLeaveString = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("pvp_all_player_left_room");
            }
            dialogWinLose.replay.text = haveLeaveString;
            dialogWinLose.replay.gameObject.SetActive(true);
        }
    }

    public override PvPPlayerData InitLocalPlayerData()
    {
        Debug.LogError("InitLocalPlayerData ingame");
        PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
        // The second argument marks team play, which is true for both PvP2vs2 and PvP2vs2Super.
        return RoomManager.CreatePlayerData(config.maxPlayer, config.pvpType == PVPType.PvP2vs2 || config.pvpType == PVPType.PvP2vs2Super);
    }

    /// <summary>
    /// Shows how many players asked to rejoin, if the result dialog is open.
    /// </summary>
    public override void OnReplayRequest(int count)
    {
        MultiDialogWinLose dialogWinLose = FindObjectOfType<MultiDialogWinLose>();
        if(dialogWinLose != null)
        {
            dialogWinLose.ShowRejoindCount(count);
        }    
    }
}
