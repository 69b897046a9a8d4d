/*
 * Runs one client's side of a Photon PvP match, from finding a room through loading, playing, the
 * result and an optional replay. QuickPlay, CreateRoomWithCode and JoinRoomWithCode only record
 * the config and a waiting flag. The real request goes out once FireGameEvent receives
 * LoadRoomCompleted, which calls InitData and then asks PvPPhotonEventHandler to join or create.
 * When the room is full, CheckStartGame lets the master send level data and run the preview delay,
 * then load the game scene. A 15-second load timeout and shared player properties decide
 * StartGame. OnSyncEndgameWithWinPlayerData turns the synced result into WinGame or LoseGame,
 * which starts the replay window. Dispatched flow events go to whichever of roomCallback and
 * gameCallback are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVPBaseController : MonoBehaviour, IPvPEventInterface
{
    /// <summary>
    /// Set by the first OnSyncEndgameWithWinPlayerData call so a later result sync for the same
    /// match is ignored; InitData clears it.
    /// </summary>
    protected bool syncEndgameWithWinPlayerData = false;
    protected bool receivedStopEvent = false;
    protected bool isMatchEnded = false;
    protected bool isDeath = false;
    /// <summary>
    /// True after Replay until InitData runs again; while set, room UI updates show the replay list
    /// and disconnects feed the replay bookkeeping.
    /// </summary>
    protected bool isReplayWaiting = false;
    protected bool isWaitingRoomLoadDoneForQuickPlay = false;
    protected bool isWaitingLoadingGamePlay = false;
    protected bool isWaitingDelayRoomPreview = false;
    /// <summary>
    /// Set by OnApplicationPause on both pause and resume, and read once by OnLeftRoom to decide
    /// whether leaving the room means a match lost while in the background.
    /// </summary>
    protected bool isReturnFromBackgroundThread = false;
    protected int mLastLeaderPositionIndex;
    protected bool isWaitingCreateRoomWithCode = false;
    protected bool isWaitingJoinRoomWithCode = false;
    protected bool isPauseWhilePlayingGame = false;
    protected bool forceChangeMasterClient = false;
    /// <summary>
    /// Holds PhotonPlayer objects queued by ForceKickCheatPlayer until KickAllPlayer runs on the
    /// master client.
    /// </summary>
    protected ArrayList kickOutPlayerList;

    public IRoomCallback roomCallback;

    public IGameCallback gameCallback;

    protected DateTime lastPauseTime = DateTime.Now;
    protected Coroutine mICountDown;
    protected PvPGameConfig mPvPGameConfig;
    protected Coroutine mWaitLoadingTimeOut, mDelayRoomPreview;

    protected bool isGameStarted = false;
    /// <summary>
    /// Slot 0 is always the local player, as written by DispatchGetInitPlayerDataEvent and
    /// ParserAllPlayerData. The array is sized to config.maxPlayer by InitData and is null before
    /// the first InitData call.
    /// </summary>
    protected PvPPlayerData[] mCachedPlayerDatas;
    protected bool isAssignLocalPosIndex = false;
    protected ArrayList mDisconnectedPlayerDatas;
    /// <summary>
    /// Player who started the in-match countdown; it is null when no countdown is running, which
    /// IsNoTriggerPlayerCounting relies on.
    /// </summary>
    protected PvPPlayerData mTriggerCountdownPlayer;
    /// <summary>
    /// Time.realtimeSinceStartup at StartGame. Zero means not started, and MatchTime reports 0
    /// while it is zero.
    /// </summary>
    protected float startPlayTime = 0;
    protected float endPlayTime = 0;
    protected int countDownValue = 0;
    protected bool isTeamAssigned = false;
    protected CountDownClock countdownEndMatchClock;
    protected CountDownNumber countdownReplay;
    protected string[] opponentIds;
    /// <summary>
    /// Key chosen by the master in CheckStartGame and then replaced at StartGame by the value
    /// PvPPhotonEventHandler.GetPrivateKey returns. InitData resets it to 0.
    /// </summary>
    public int privateKey = 0;
    protected bool eventLoadDoneSend = false;
    protected CountDownNumber mCountDownStartLoading;
    protected bool isLoseEventFired = false;
    protected bool isWinEventFired = false;
    protected bool isReconnectAndRejoining = false;
    protected int tryRejoint = 0;
    /// <summary>
    /// Counts replay requesters who later disconnected. CheckToPublishRoom adds it back so that
    /// players who left still count as answered.
    /// </summary>
    protected int replayButQuit = 0;
    protected Coroutine mIReconnectAndRejoin;
    protected ArrayList mReplayPlayers;
    protected ArrayList mCancelReplayPlayers;
    protected ArrayList mReplayNewConnectedPlayers;
    /// <summary>
    /// Set when the replay countdown reaches zero and the client disconnects itself. While set,
    /// Replay reports ReplayTimeOut, OnLeftRoom does nothing after stopping its coroutines, and the
    /// Disconnected flow event is swallowed.
    /// </summary>
    public bool forceDisconnectReplayTimeout = false;
    /// <summary>
    /// True once the remaining replay players have opened the room to newcomers. Newly connected
    /// players are only tracked after this point.
    /// </summary>
    protected bool isReplayRoomPubished = false;

    //==========
    //==========game flow event

    #region Game controller flow

    /// <summary>
    /// Tự động chơi lại khi thua và thắng nếu người chơi không thoát game
    /// </summary>
    /// <param name="config"></param>
    public void QuickPlay(PvPGameConfig config)
    {
        // Only records intent here; InitData and JoinRandomRoom run later in OnLoadRoomComplete,
        // after the waiting room has loaded.
        mPvPGameConfig = config;
        isWaitingRoomLoadDoneForQuickPlay = true;
        DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
    }

    public void QuickPlayOther()
    {
        // The config is changed only after the leave completes, so the next QuickPlay cannot reuse
        // a room code. Clearing the password and resetting roomFilterIndex to 0 turns a code match
        // back into a random match.
        LeaveRoom(()
            =>
        {
            if (!string.IsNullOrEmpty(mPvPGameConfig.password))
            {
                mPvPGameConfig.password = string.Empty;
                BPDebug.LogMessage(
                    "Chú ý gán lại roomFilter trong trường hợp tìm người chơi ngẫu nhiên sau khi Create hoặc Join Room dùng mã",
                    true);
            }

            mPvPGameConfig.roomFilterIndex = 0;
            QuickPlay(mPvPGameConfig);
        }
        );
    }

    /// <summary>
    /// Xin đánh lại sau khi kết thúc trận đấu
    /// </summary>
    public void Replay()
    {
        // The replay countdown is stopped first so that its zero tick cannot disconnect the client
        // while the replay request is being handled.
        if (countdownReplay != null)
            countdownReplay.StopCount();

        if (forceDisconnectReplayTimeout)
        {
            BPDebug.LogMessage("Người chơi đã rời khỏi phòng nên không thể Replay được!!!", false);
            DispatchGameFlowEvent(PvPGameFlowEvent.ReplayTimeOut);
            return;
        }

        // Replay is valid only after a result. The local isReplay flag is pushed through
        // GameDataChange so that opponents can count this player as waiting.
        if (isMatchEnded)
        {
            ItemManager.isReplayPvP = true;
            isReplayWaiting = true;
            DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
            //send waiting state to opt
            SendWaitingState();
        }
        else
        {
            Debug.LogError("Chỉ gọi hàm Replay() sau khi đã kết thúc trận đấu!!!");
        }
    }

    public void ReconnectAndJoin()
    {
        Debug.LogError("ReconnectAndJoin.......");
        PhotonNetwork.ReconnectAndRejoin();
    }

    /// <summary>
    /// Tự động sinh ra mã để tạo phòng để người chơi khác tìm kiếm
    /// </summary>
    /// <param name="config"></param>
    public void CreateRoomWithCode(PvPGameConfig config)
    {
        // Like QuickPlay, this defers the real create request to OnLoadRoomComplete; the code
        // itself is produced there by PvPPhotonEventHandler.
        isWaitingCreateRoomWithCode = true;
        mPvPGameConfig = config;
        DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
    }

    /// <summary>
    /// Tìm phòng theo mã
    /// </summary>
    /// <param name="config"></param>
    public void JoinRoomWithCode(PvPGameConfig config)
    {
        isWaitingJoinRoomWithCode = true;
        mPvPGameConfig = config;
        DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
    }
    #endregion

    #region Game controller event

    /// <summary>
    /// Single entry point that the game and UI use to report local progress. Codes not listed in
    /// the switch are ignored.
    /// </summary>
    public void FireGameEvent(PvPSyncDataCode gameEvent, PvPPlayerData data = null)
    {
        switch (gameEvent)
        {
            case PvPSyncDataCode.LoadGamePlayCompleted:
                // eventLoadDoneSend lets LoadGamePlayComplete run only once per InitData. This
                // matters because it starts the load timeout and announces completion to the room.
                if (!eventLoadDoneSend)
                {
                    eventLoadDoneSend = true;
                    LoadGamePlayComplete();
                }

                break;
            case PvPSyncDataCode.LoadRoomCompleted:
                OnLoadRoomComplete();
                break;
            case PvPSyncDataCode.WinOnReachTargetFirst:
                OnReachTargetFirst();
                break;
            case PvPSyncDataCode.Death:
                Death();
                break;
            case PvPSyncDataCode.GameDataChange:
                OnGameDataChange(data);
                break;
        }
    }

    /// <summary>
    /// Có sự thay đổi trạng thái của player local như bị hạ gục, mất hết mạng...
    /// </summary>
    /// <param name="data"></param>
    public virtual void OnGameDataChange(PvPPlayerData data = null)
    {
        // Local updates stop being broadcast once the player is defeated, dead or the match has
        // ended, so the last sent state stays final. A null data argument is also ignored.
        if (LocalPlayer != null && LocalPlayer.isDefeat)
            return;

        if (isMatchEnded || isDeath)
            return;

        if (data == null)
            return;
        // Each broadcast is stamped with seconds since StartGame, rounded to two decimals, or with
        // 0 if the game has not started.
        data.matchTime = this.MatchTime;
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.GameDataChange,
            PvPPlayerData.CreateData(data));
    }

    public virtual void OnReachTargetFirst()
    {
        if (!isMatchEnded)
            SendSyncEndGameWinResult();
    }


    /// <summary>
    /// Chỉ được gọi khi cả 2 player load game play đã load xong cùng lúc
    /// </summary>
    public void LoadGamePlayComplete()
    {
        // startPlayTime is zeroed so that MatchTime reads 0 until StartGame sets the real start.
        startPlayTime = 0;
        // IsGameStarted reads the room's "k" property. If another client already marked the room
        // as playing, this client cannot join the match, so it passes a negative bet amount to the
        // callbacks and reports StartGameFailed.
        if (!IsGameStarted())
        {
            isWaitingLoadingGamePlay = false;
            // Gives opponents 15 seconds to report their load. Value 1 in the sync marks this
            // client as loaded; ICheckWaitingOpponentTimeOut sends 0 if the wait fails.
            mWaitLoadingTimeOut = StartCoroutine(ICheckWaitingOpponentTimeOut(15));
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.LoadGamePlayCompleted, 1);
        }
        else
        {
            DispatchBetEvent(false);
            DispatchGameFlowEvent(PvPGameFlowEvent.StartGameFailed);
        }
    }


    /// <summary>
    /// Khi đối thủ load màn hình gameplay xong, hàm này được gọi thì không clear các coroutine đâu
    /// Chỉ chạy khi cả hai load xong
    /// </summary>
    public virtual void OnOpponentLoadGameCompleted()
    {
        Debug.Log("OnOpponentLoadGameCompleted");
        // Refreshes the cache from player properties before counting, then starts the game only
        // when every player's "d" property equals 1. The timeout coroutine is stopped so it cannot
        // fire StartGame a second time or refund the bet.
        UpdateAllPlayerState(DataIn.Game);
        if (IsAllLoadCompleted())
        {
            isGameStarted = true;
            isMatchEnded = false;
            CheckStopCorountine(ref mWaitLoadingTimeOut);
            DispatchGameFlowEvent(PvPGameFlowEvent.StartGame);
        }
    }


    /// <summary>
    /// Khi đầu trận thành công báo data player local lên network
    /// hoặc đã có player trong phòng gửi event lại cho người mới join sau
    /// </summary>
    public virtual void OnLoadRoomComplete()
    {
        //nếu là replay waiting
        if (isReplayWaiting)
        {
            // In replay mode slot 0 is rebuilt from the room callback. The request, a load-state
            // reset and an empty data change are sent so that the other players clear this
            // client's previous match state.
            if (roomCallback != null)
            {
                mCachedPlayerDatas[0] = roomCallback.InitLocalPlayerData();
            }

            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.RequestReplay,
                LocalPlayerHashtable);
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.ResetLoadRoomCompleted, null);
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.GameDataChange, null);

            //cập nhật danh sách player mới kết nối trên giao diện trạng thái replay room để hiển thị cho người chơi
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }


        //NẾU LÀ QUICK PLAY thì gọi LÚC NÀY ĐỂ ĐẢM BAO KHI FIND OPPONENT MANY TIMES BỊ XÓA HẾT DATA
        if (isWaitingRoomLoadDoneForQuickPlay)
        {
            // InitData has to run before the join because it rebuilds the arrays and player
            // properties that the room handshake reads.
            InitData(mPvPGameConfig);
            isWaitingRoomLoadDoneForQuickPlay = false;
            PvPSington<PvPPhotonEventHandler>.Instance.JoinRandomRoom(mPvPGameConfig);
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }

        //NẾU LÀ CREATE ROOM WITH CODE
        if (isWaitingCreateRoomWithCode)
        {
            isWaitingCreateRoomWithCode = false;
            InitData(mPvPGameConfig);
            PvPSington<PvPPhotonEventHandler>.Instance.CreateRoomWithCode(mPvPGameConfig);
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }

        //NẾU LÀ JOIN ROOM WITH CODE
        if (isWaitingJoinRoomWithCode)
        {
            isWaitingJoinRoomWithCode = false;
            InitData(mPvPGameConfig);
            PvPSington<PvPPhotonEventHandler>.Instance.JoinRoomWithCode(mPvPGameConfig);
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }
    }

    /// <summary>
    /// Hook for subclasses; the base class does nothing when the local player dies.
    /// </summary>
    public virtual void Death()
    {
    }

    #region STOP GAME EVENT and State Sending

    protected void SendDefeatState()
    {
        // Marks the cached local data as defeated before sending, so that the hashtable built by
        // LocalPlayerHashtable carries the flag.
        LocalPlayer.isDefeat = true;
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.GameDataChange, LocalPlayerHashtable);
    }

    protected void SendWaitingState()
    {
        LocalPlayer.isReplay = true;
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.GameDataChange, LocalPlayerHashtable);
    }

    #endregion

    private void Awake()
    {
        // Registers this controller as the receiver of PvPPlayerEventHandler callbacks. The Awake
        // order relative to the handler's first events therefore matters.
        TSingleton<PvPPlayerEventHandler>.Instance.eventInterface = this;
    }

    #endregion


    public PvPPlayerData[] CachedPlayerDatas
    {
        get { return mCachedPlayerDatas; }
    }

    public ArrayList DisconnectedPlayer
    {
        get { return mDisconnectedPlayerDatas; }
    }

    public PvPGameConfig Config
    {
        get { return mPvPGameConfig; }
    }

    //==========
    //==========photon binding event

    public void ResetAllWaitingModeState()
    {
        // Clears only the pending-entry flags. LeaveRoom calls it so that a late room load after
        // leaving does not start a new join.
        isReplayWaiting = false;
        isWaitingCreateRoomWithCode = false;
        isWaitingRoomLoadDoneForQuickPlay = false;
        isWaitingJoinRoomWithCode = false;
    }

    public void OnLeftRoom()
    {
        // All three match coroutines are stopped on every leave, so none can fire flow events
        // against a room this client has left.
        CheckStopCorountine(ref mDelayRoomPreview);
        CheckStopCorountine(ref mWaitLoadingTimeOut);
        CheckStopCorountine(ref mICountDown);

        if (forceDisconnectReplayTimeout)
        {
            return;
        }


        //return from background thread
        if (isReturnFromBackgroundThread)
        {
            isReturnFromBackgroundThread = false;

            // isPauseWhilePlayingGame is set only by OnApplicationPause during a started,
            // unfinished match. In that case the match is ended locally once and reported as
            // MatchEndedWhileInBackground.
            if (isPauseWhilePlayingGame)
            {
                if (!isMatchEnded)
                {
                    isMatchEnded = true;
                    DispatchGameFlowEvent(PvPGameFlowEvent.MatchEndedWhileInBackground);
                }
            }
            else
            {
                //chỉ lost khi delay preview loading trước khi bắt đầu vào trận đấu
                if (isWaitingDelayRoomPreview)
                {
                    // Being in the background during the preview delay counts as a load timeout,
                    // without a bet change.
                    isMatchEnded = true;
                    CheckStopCorountine(ref mDelayRoomPreview);
                    DispatchGameFlowEvent(PvPGameFlowEvent.LoadGamePlayFaildCauseTimeOut);
                }

                if (isWaitingLoadingGamePlay)
                {
                    // Being in the background while the scene loads refunds the bet, since
                    // StartLoadingGame had already subtracted it.
                    isMatchEnded = true;
                    CheckStopCorountine(ref mWaitLoadingTimeOut);
                    DispatchBetEvent(true);
                    DispatchGameFlowEvent(PvPGameFlowEvent.LoadGamePlayFaildCauseTimeOut);
                }
            }
        }
    }

    /// <summary>
    /// Sends the signed bet to both callbacks: plus bet when added is true, minus bet otherwise.
    /// For example, bet 100 gives +100 on a refund and −100 when the game scene starts loading.
    /// </summary>
    protected void DispatchBetEvent(bool added)
    {
        int betValue = mPvPGameConfig.bet;
        if (roomCallback != null)
            roomCallback.OnSubOrAddBetEvent(added ? betValue : -betValue, mPvPGameConfig.betType);

        if (gameCallback != null)
            gameCallback.OnSubOrAddBetEvent(added ? betValue : -betValue, mPvPGameConfig.betType);
    }

    public void OnDisconnectFromPhoton()
    {
        // Only a drop during a started, unfinished match in which the player is still alive gives
        // gameCallback a positive bet amount. Drops caused by the replay timeout or by returning
        // from the background are excluded.
        if (!forceDisconnectReplayTimeout && isGameStarted && !isMatchEnded && !isDeath &&
            !isReturnFromBackgroundThread &&
            gameCallback != null)
            gameCallback.OnSubOrAddBetEvent(mPvPGameConfig.bet, mPvPGameConfig.betType);

        DispatchGameFlowEvent(PvPGameFlowEvent.Disconnected);
    }

    /// <summary>
    /// Marks a rejoin as in progress, waits delay seconds, counts the attempt in tryRejoint and
    /// then reconnects. PublishLocalPlayerData stops it and resets both values.
    /// </summary>
    IEnumerator IReconnectAndRejoin(float delay)
    {
        isReconnectAndRejoining = true;
        yield return new WaitForSeconds(delay);
        tryRejoint++;
        ReconnectAndJoin();
        yield return null;
    }

    public void OnOpponentConnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("OnOpponentConnected");

        // A newcomer may complete the room, so every connection checks whether the game can start.
        CheckStartGame(PhotonNetwork.isMasterClient);

        //kiem tra phong test repuply
        if (isReplayWaiting || roomCallback == null)
        {
            // A replay room that has been opened to others tracks newcomers separately, so that
            // GetReplayOrNewPlayer can list them after the players who asked for a replay.
            if (isReplayRoomPubished)
            {
                //khi co connect thêm vào 
                PvPPlayerData c = PvPPlayerData.Parse(
                    (ExitGames.Client.Photon.Hashtable) otherPlayer.CustomProperties["g"]);
                mReplayNewConnectedPlayers.Add(c);
                //cap nhat lai tat ca player state
                DispatchPlayerStateChangeEvent(DataIn.Room);
            }
        }
    }

    public void OnOpponentDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("OnOpponentDisconnected");

        // A leave during the pre-game countdown cancels it, and −1 tells the room UI that the
        // countdown was aborted.
        if (mCountDownStartLoading != null)
        {
            if (roomCallback != null)
                roomCallback.OnDelayCountdownTick(-1);

            mCountDownStartLoading.StopCount();
        }

        if (isReplayWaiting || roomCallback == null)
        {
            PvPPlayerData otherData =
                PvPPlayerData.Parse((ExitGames.Client.Photon.Hashtable) otherPlayer.CustomProperties["g"]);
            // Every leaver during replay waiting counts as a cancel. It is also removed from the
            // newcomer and requester lists, and a removed requester raises replayButQuit.
            mCancelReplayPlayers.Add(otherData);

            //Neu có connect va publish tiep 
            if (isReplayRoomPubished)
            {
                //Remove nó ở listconected nếu có
                CheckToRemoveNewReplayConnectedPlayer(otherData);
            }

            CheckToRemoveReplayPlayer(otherData);


            // Example: with maxPlayer 2, one cancel leaves 2 − 1 = 1, so the last player left is
            // told at once that the opponent has gone.
            if (mPvPGameConfig.maxPlayer - mCancelReplayPlayers.Count == 1 && !isReplayRoomPubished)
            {
                //nếu vẫn còn lại 1 người chơi cuối cùng chưa ấn replay và thoát ra thì bắt đầu đếm giờ ngay
                if (countdownReplay != null)
                    countdownReplay.StopCount();

                if (gameCallback != null)
                    gameCallback.OnLastOptHasLeaveRoom();
            }

            CheckToPublishRoom();
        }

        if (isReplayWaiting)
        {
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }
        else
        {
            // Outside replay waiting, subclasses decide what a mid-match leave means.
            OnOpponentDisconnectedHandle(otherPlayer);
        }
    }

    public virtual void OnOpponentDisconnectedHandle(PhotonPlayer otherPlayer)
    {
    }

    public void LeaveRoom(Action leaveSuccessCallback = null)
    {
        // Waiting flags are cleared before the leave request, so that a room load finishing in
        // between is not treated as a new entry.
        ResetAllWaitingModeState();
        PvPSington<PvPPhotonEventHandler>.Instance.LeaveRoom(leaveSuccessCallback);
    }

    public void Connect(Action<bool> callback, float delayCallBack = 3)
    {
        // The callback receives true after delay seconds, 3 by default. The value does not depend
        // on the outcome of Connect.
        PvPSington<PvPPhotonEventHandler>.Instance.Connect();
        StartCoroutine(IDelayCallback(delayCallBack, callback));
    }

    IEnumerator IDelayCallback(float delay, Action<bool> callback)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
            callback(true);
    }

    public void JoinRoomFaild()
    {
        if (roomCallback != null)
            roomCallback.OnGameFlowEvent(PvPGameFlowEvent.JoinRoomFailed);

        // After a failed join the password is dropped so the next search is not tied to the old
        // code.
        mPvPGameConfig.password = string.Empty;
    }

    public void CheckStartGame(bool isMasterClient)
    {
        Debug.Log("CheckStartGame");
        // Nothing happens until the room holds maxPlayer players. The early calls made on each
        // join or replay request fall through.
        if (PhotonNetwork.room.PlayerCount == mPvPGameConfig.maxPlayer)
        {
            // kiem tra  che do choi lai
            // enable Op Event
            if (isReplayWaiting)
            {
                //cần Enable lại listen op event một lần nữa để lắng nghe sự kiện ready từ player
                PhotonNetwork.OnEventCall -= PvPSington<PvPPhotonEventHandler>.Instance.OnEventCall;
                PhotonNetwork.OnEventCall += PvPSington<PvPPhotonEventHandler>.Instance.OnEventCall;
                // InitData clears isReplayWaiting and the replay lists, so this block is skipped
                // on later passes until Replay sets the flag again.
                InitData(mPvPGameConfig);
                PublishLocalPlayerData(false);
            }

            if (isMasterClient)
            {
                if (PhotonNetwork.isMasterClient)
                {
                    // Random.Range with ints excludes the upper bound, so the key is between 100
                    // and 99,999,999. Only the real master client unpublishes the room with it.
                    privateKey = UnityEngine.Random.Range(100, 100000000);
                    PvPSington<PvPPhotonEventHandler>.Instance.UnpublishRoom(privateKey, mPvPGameConfig.maxPlayer);
                }

                // Only a client that has a roomCallback, which means it is on the room screen,
                // builds and sends level data and starts loading.
                if (roomCallback != null)
                {
                    string data = roomCallback.CreateLevelData();
                    SendEventCallData(PvPSyncDataCode.LevelData, data);
                    DispatchGameFlowEvent(PvPGameFlowEvent.AllPlayerJoinedRoomDone);
                    StartLoadingGame(mPvPGameConfig.roomDelayTime);
                }
            }
        }
    }


    //Levelparser gọi tiếp, hàm này được gọi khi : 
    //+ Master cho phép bắt đầu
    //+ Tất cả đều join xong
    //+ levelparser xử lý load data
    public void StartLoadingGame(float delay)
    {
        // The preview waits 1 second before the countdown. Random-ship modes that are not replays
        // add 5 seconds for the ship reveal.
        float showMenuWinDelayRandomShip = 1;
        float delayRandomShip = 0;
        isWaitingDelayRoomPreview = true;

        if (roomCallback != null)
        {
            if (mCountDownStartLoading == null)
                mCountDownStartLoading = CountDownNumber.CreateClockInstance(false);

            mCountDownStartLoading.StopCount();

            if (mPvPGameConfig.pvpType == PVPType.PVP1vs3Random || mPvPGameConfig.pvpType == PVPType.PVP1vs1Random)
            {
                if (ItemManager.isReplayPvP)
                {
                    StartCoroutine(IDelayCallback(showMenuWinDelayRandomShip, () =>
                    {
                        // Replays of random modes skip the ship reveal and start the countdown
                        // after the 1 second delay.
                        mCountDownStartLoading.StartCount(1, mPvPGameConfig.roomDelayTime,
                            roomCallback.OnDelayCountdownTick);
                    }));
                }
                else
                {
                    delayRandomShip = 5;
                    StartCoroutine(IDelayCallback(showMenuWinDelayRandomShip, () =>
                    {
                        //Random a con tau
                        roomCallback.ShowRandomShip();

                        StartCoroutine(IDelayCallback(delayRandomShip, () =>
                        {
                            // This path ticks through the private wrapper, which also refreshes
                            // room player state around each tick.
                            mCountDownStartLoading.StartCount(1, mPvPGameConfig.roomDelayTime, OnDelayCountdownTick);
                        }));
                    }));
                }
            }
            else
            {
                StartCoroutine(IDelayCallback(showMenuWinDelayRandomShip, () =>
                {
                    mCountDownStartLoading.StartCount(1, mPvPGameConfig.roomDelayTime,
                        roomCallback.OnDelayCountdownTick);
                }));
            }
        }

        showMenuWinDelayRandomShip += delayRandomShip;

        // Example: with delay 5, the non-replay random path loads the scene after 5 + 1 + 5 = 11
        // seconds and other paths after 6 seconds. The bet is subtracted when loading starts, and
        // the timeout checks in OnLeftRoom use these flags.
        mDelayRoomPreview = StartCoroutine(IDelayCallback(delay + showMenuWinDelayRandomShip, () =>
        {
            isWaitingDelayRoomPreview = false;
            //chuyen qua game play di
            DispatchGameFlowEvent(PvPGameFlowEvent.StartLoadingGameScene);
            DispatchBetEvent(false);
            isWaitingLoadingGamePlay = true;
        }));
    }

    private void OnDelayCountdownTick(int remainSecond)
    {
        // Player state is pushed before and after the tick so the room UI shows fresh data on both
        // sides of the countdown update.
        DispatchPlayerStateChangeEvent(DataIn.Room);
        roomCallback.OnDelayCountdownTick(remainSecond);
        DispatchPlayerStateChangeEvent(DataIn.Room);
    }

    public void OnParseJsonLevelData(object data)
    {
        if (data != null)
        {
            // The payload is taken to be the level string the master sent in CheckStartGame. Null
            // payloads are ignored.
            string json = (string) data;

            if (roomCallback != null)
                roomCallback.OnReceivedSyncLevelDataEvent(json);
        }
    }

    IEnumerator ICheckWaitingOpponentTimeOut(float watingTimeOut)
    {
        yield return new WaitForSeconds(watingTimeOut);

        int loadCompletedCount = GetLoadCompletedCount();

        // Re-counts the loaded players after the wait, in case OnOpponentLoadGameCompleted did not
        // catch the last one in time.
        if (loadCompletedCount == mPvPGameConfig.maxPlayer)
        {
            isGameStarted = true;
            isMatchEnded = false;
            Debug.Log("ICheckWaitingOpponentTimeOut.DispatchGameFlowEvent...StartGame");
            DispatchGameFlowEvent(PvPGameFlowEvent.StartGame);
        }
        else
        {
            // If not all have loaded, this client withdraws its ready mark with 0, gets its bet
            // back and reports the timeout.
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.LoadGamePlayCompleted, 0);

            DispatchBetEvent(true);
            DispatchGameFlowEvent(PvPGameFlowEvent.WaitOptLoadingTimeOut);
            yield break;
        }
    }

    void CheckToRemoveReplayPlayer(PvPPlayerData replayPlayer)
    {
        Debug.Log("CheckToRemoveReplayPlayer");
        // Removes only the first entry with a matching id. A removal counts as a requester who
        // later quit.
        for (int i = 0; i < mReplayPlayers.Count; i++)
        {
            PvPPlayerData player = (PvPPlayerData) mReplayPlayers[i];
            if (player.id.Equals(replayPlayer.id))
            {
                replayButQuit++;
                Debug.Log("CheckToRemoveReplayPlayer removed ok!");
                mReplayPlayers.RemoveAt(i);
                break;
            }
        }
    }

    void CheckToRemoveNewReplayConnectedPlayer(PvPPlayerData disPlayer)
    {
        Debug.Log("CheckToRemoveNewReplayConnectedPlayer");
        for (int i = 0; i < mReplayNewConnectedPlayers.Count; i++)
        {
            PvPPlayerData player = (PvPPlayerData) mReplayNewConnectedPlayers[i];
            if (player.id.Equals(disPlayer.id))
            {
                Debug.Log("CheckToRemoveNewReplayConnectedPlayer ok");
                mReplayNewConnectedPlayers.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Each request is appended without a duplicate check. Reaching maxPlayer requests tries to
    /// start the next match; otherwise the room may open to newcomers and the UI is updated.
    /// </summary>
    public virtual void OnReplayRequestEvent(PvPPlayerData replayPlayer)
    {
        Debug.Log("OnReplayRequestEvent: " + replayPlayer.name);
        //da nhan du so nguoi choi ready
        mReplayPlayers.Add(replayPlayer);

        if (gameCallback != null)
            gameCallback.OnReplayRequest(mReplayPlayers.Count);

        if (mReplayPlayers.Count == mPvPGameConfig.maxPlayer)
        {
            //start game here
            CheckStartGame(PhotonNetwork.isMasterClient);
        }
        else
        {
            //update giao dien
            CheckToPublishRoom();
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }
    }

    void CheckToPublishRoom()
    {
        // The room opens once every player has answered. Example: maxPlayer 4, 1 requester and 0
        // quitters leaves 4 − 1 = 3, which equals 3 cancels, so the room is published after a
        // 3-second countdown.
        if (isMatchEnded && isReplayWaiting && (
                mPvPGameConfig.maxPlayer - (mReplayPlayers.Count + replayButQuit) == mCancelReplayPlayers.Count))
        {
            //phát thông báo đếm giờ
            isReplayRoomPubished = true;

            if (roomCallback != null)
            {
                roomCallback.OnLastReplayPlayerQuit(3);
            }

            CountDownNumber mCountDownStartLoading = CountDownNumber.CreateClockInstance(false);
            mCountDownStartLoading.StartCount(1, 3, OnCountDownPublishRoom);
        }
    }

    public void OnCountDownPublishRoom(int remainSeconds)
    {
        // Ticks 3, 2 and 1 update the UI message; tick 0 publishes the room to
        // PvPPhotonEventHandler so that new players can fill the empty seats.
        if (remainSeconds == 0)
        {
            //neu ok thi publish room cho nguoi choi mới
            if (roomCallback != null)
                roomCallback.OnPublishRoomToFindOtherPlayer();
            PvPSington<PvPPhotonEventHandler>.Instance.PublishRoom(mPvPGameConfig);
        }
        else
        {
            if (roomCallback != null)
                roomCallback.OnLastReplayPlayerQuit(remainSeconds);
        }
    }


    private void OnApplicationPause(bool pause)
    {
        // Any pause or resume marks the client as coming back from the background. The match-loss
        // flag is set only while a started match is running and the player is alive or owns the
        // active countdown.
        isReturnFromBackgroundThread = true;

        if (!isMatchEnded)
        {
            if (!isDeath || IsCountdownTriggerIsMe())
            {
                if (isGameStarted)
                {
                    isPauseWhilePlayingGame = true;
                }
            }
        }
    }

    protected bool IsCountdownTriggerIsMe()
    {
        // Compares the countdown starter with slot 0, the local player. No running countdown means
        // false.
        if (mTriggerCountdownPlayer != null)
            return mTriggerCountdownPlayer.id.Equals(mCachedPlayerDatas[0].id);

        return false;
    }

    //Called by some players
    public virtual void OnOpponentWin(PhotonPlayer winPlayer, PvPPlayerData winPlayerData)
    {
        // Hooks called from network events. The base class only logs, and subclasses supply the
        // match rules.
        BPDebug.LogMessage("OnOpponentWin", false);
    }

    public virtual void OnOpponentDeath(PvPPlayerData deathPlayer)
    {
        BPDebug.LogMessage("OnOpponentDeath", false);
    }

    public virtual void OnOpponentDataChange(DataIn dataIn)
    {
        // Opponent changes go through the same parse and dispatch path as local room and game
        // updates.
        UpdateAllPlayerState(dataIn);
    }

    public virtual void OnStartCountDown(PvPPlayerData triggerPlayer)
    {
        mTriggerCountdownPlayer = triggerPlayer;
    }

    /// <summary>
    /// Override this to end the countdown early; returning true makes ICountDown skip
    /// OnCountDownFinishHandle.
    /// </summary>
    public virtual bool IsLoseOnCountDownTick()
    {
        return false;
    }

    public virtual void OnCountDownFinishHandle()
    {
    }

    protected IEnumerator ICountDown(int maxValue)
    {
        // Example with maxValue 3: ticks show 3, 2, 1 and 0 one second apart, the loop exits at −1
        // and the finish handler runs. An early loss sets −100, and after one more decrement to
        // −101 the loop exits without the handler.
        while (maxValue >= 0)
        {
            if (gameCallback != null)
            {
                gameCallback.OnCountDownTickEvent(maxValue.ToString());

                if (IsLoseOnCountDownTick())
                {
                    maxValue = -100;
                    yield return null;
                }
            }

            maxValue--;
            // countDownValue holds the value after the decrement, so it is one below the last
            // number shown.
            countDownValue = maxValue;
            yield return new WaitForSeconds(1);
        }

        gameCallback.OnCountDownTickEvent(string.Empty);
        Debug.Log("maxValue =" + maxValue);

        if (maxValue == -1)
        {
            OnCountDownFinishHandle();
        }
    }

    public virtual void OnStopCountDown()
    {
        // Clears the trigger first, so IsNoTriggerPlayerCounting and IsCountdownTriggerIsMe both
        // read as no countdown, then blanks the UI counter.
        mTriggerCountdownPlayer = null;
        CheckStopCorountine(ref mICountDown);

        if (gameCallback != null)
            gameCallback.OnCountDownTickEvent(string.Empty);
    }

    public virtual void SendSyncEndGameWinResult()
    {
    }

    /// <summary>
    /// The result is resolved in priority order: an id match in the win or lose lists, then a
    /// teammate in the win list, then a teammate in the lose list, then an all-null win list and
    /// finally an all-null lose list. Duplicate WinGame or LoseGame dispatches inside the loops are
    /// blocked by the fired flags.
    /// </summary>
    public virtual void OnSyncEndgameWithWinPlayerData(PvPPlayerData[] winPlayers, PvPPlayerData[] losePlayers)
    {
        bool hasResult = false;

        if (!syncEndgameWithWinPlayerData)
        {
            // Cancels any pending Invoke of WaitForForceLoseMatch on this component, since a real
            // result has now arrived.
            base.CancelInvoke("WaitForForceLoseMatch");
            syncEndgameWithWinPlayerData = true;

            //copy score from op to mCachedPlayerDatas
            for (int j = 0; j < mCachedPlayerDatas.Length; j++)
            {
                //copy wave 
                for (int i = 0; i < winPlayers.Length; i++)
                {
                    if (winPlayers[i] != null)
                    {
                        // Wave progress from the synced result overwrites the cached values, so
                        // end screens show the final numbers.
                        if (mCachedPlayerDatas[j] != null && mCachedPlayerDatas[j].id.Equals(winPlayers[i].id))
                        {
                            mCachedPlayerDatas[j].wave = winPlayers[i].wave;
                            mCachedPlayerDatas[j].waveTime = winPlayers[i].waveTime;
                        }
                    }

                    //check my ID
                    if (winPlayers[i] != null && mCachedPlayerDatas[0].id.Equals(winPlayers[i].id))
                    {
                        isMatchEnded = true;
                        hasResult = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.WinGame);
                    }
                }

                //copy wave 
                for (int i = 0; i < losePlayers.Length; i++)
                {
                    if (losePlayers[i] != null && mCachedPlayerDatas[j] != null &&
                        mCachedPlayerDatas[j].id.Equals(losePlayers[i].id))
                    {
                        mCachedPlayerDatas[j].wave = losePlayers[i].wave;
                        mCachedPlayerDatas[j].waveTime = losePlayers[i].waveTime;
                    }

                    //check my ID
                    if (losePlayers[i] != null && mCachedPlayerDatas[0].id.Equals(losePlayers[i].id))
                    {
                        hasResult = true;
                        isMatchEnded = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);
                    }
                }
            }

            if (!hasResult)
            {
                for (int i = 0; i < winPlayers.Length; i++)
                {
                    // If the local id is absent, a teammate's presence in the win list decides the
                    // result. ItemManager.forceWinTest marks this fallback.
                    if (winPlayers[i] != null && winPlayers[i].teamId == mCachedPlayerDatas[0].teamId)
                    {
                        Debug.LogError("Force end game win");
                        isMatchEnded = true;
                        hasResult = true;
                        ItemManager.forceWinTest = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.WinGame);

                        break;
                    }
                }
            }

            if (!hasResult)
            {
                for (int i = 0; i < losePlayers.Length; i++)
                {
                    if (losePlayers[i] != null && losePlayers[i].teamId == mCachedPlayerDatas[0].teamId)
                    {
                        isMatchEnded = true;
                        hasResult = true;
                        Debug.LogError("Force end game lose");
                        ItemManager.forceWinTest = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);

                        break;
                    }
                }
            }

            if (!hasResult)
            {
                int count = 0;

                // Example: winPlayers of length 2 with both entries null gives count 2, which
                // equals the length, so the local player wins. An empty array also matches because
                // 0 equals 0.
                for (int i = 0; i < winPlayers.Length; i++)
                {
                    if (winPlayers[i] == null)
                        count++;
                }

                if (count == winPlayers.Length)
                {
                    hasResult = true;
                    isMatchEnded = true;
                    DispatchGameFlowEvent(PvPGameFlowEvent.WinGame);
                }
            }

            //detect lose
            if (!hasResult)
            {
                int count = 0;

                for (int i = 0; i < losePlayers.Length; i++)
                {
                    if (losePlayers[i] == null)
                        count++;
                }

                if (count == losePlayers.Length)
                {
                    hasResult = true;
                    isMatchEnded = true;
                    DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);
                }
            }

            // A running countdown is stopped once the result is known.
            if (!IsNoTriggerPlayerCounting())
                OnStopCountDown();

            if (gameCallback != null)
                gameCallback.OnSomePlayerDataChangeEvent(mCachedPlayerDatas, DataIn.Game, mDisconnectedPlayerDatas);
        }
    }


    protected void OnWaitingReplayTimeOut()
    {
        //check du nguoi de bat dau
        DispatchGameFlowEvent(PvPGameFlowEvent.WaitOptReplayTimeOut);
    }

    protected PvPSyncDataCode ParseEventCode(ExitGames.Client.Photon.Hashtable props)
    {
        byte eventCode = 0;
        // A missing "c" key gives code 0. The stored value must be a boxed byte for the cast to
        // succeed.
        if (props.ContainsKey("c"))
            eventCode = (byte) props["c"];
        return (PvPSyncDataCode) eventCode;
    }


    protected bool IsAllLoadCompleted()
    {
        int completedNumber = GetLoadCompletedCount();

        if (completedNumber == mPvPGameConfig.maxPlayer)
        {
            return true;
        }

        return false;
    }

    protected int GetLoadCompletedCount()
    {
        int completedNumber = 0;

        // Counts players whose "d" property is 1. A missing key counts as 0. The value must be
        // stored as an int for the unboxing cast.
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            ExitGames.Client.Photon.Hashtable props = PhotonNetwork.playerList[i].CustomProperties;

            if ((int) TryGetValue(ref props, "d", 0) == 1)
            {
                completedNumber++;
            }
        }

        return completedNumber;
    }

    public void UpdateAllPlayerState(DataIn dataIn)
    {
        // The cache is re-parsed unless the game has both started and ended, which keeps the final
        // standings fixed after the result.
        if (!isGameStarted || !isMatchEnded)
        {
            ParserAllPlayerData(dataIn);
            AssignFisrtTimeLocalPosIndex(dataIn);
        }

        // Leader checks run only for in-game data and before the state dispatch, so that callbacks
        // see updated positions.
        if (dataIn == DataIn.Game)
        {
            CheckLoseLeaderEvent();
            DispatchLeaderPosisionChangeEvent();
        }

        DispatchPlayerStateChangeEvent(dataIn);
    }

    public virtual void AssignFisrtTimeLocalPosIndex(DataIn dataIn)
    {
    }


    //ParserAllPlayerData chi update tu du lieu tren mang xuong khong thuc hien update du lieu mang
    public void ParserAllPlayerData(DataIn dataIn)
    {
        // Builds a fresh array and swaps it in at the end, so slots for players who have left end
        // up null.
        PvPPlayerData[] cached = new PvPPlayerData[mPvPGameConfig.maxPlayer];
        //Me + others
        int numplayer = PhotonNetwork.otherPlayers.Length + 1;

        for (int i = 0; i < mCachedPlayerDatas.Length; i++)
        {
            //truong hop phong co nguoi moi join vao
            if (i < numplayer)
            {
                ExitGames.Client.Photon.Hashtable pl = null;

                if (i == 0)
                {
                    // Each player's data is read from its "g" custom property. Slot 0 is the local
                    // player and the other slots follow PhotonNetwork.otherPlayers order.
                    pl = (ExitGames.Client.Photon.Hashtable) PhotonNetwork.player.CustomProperties["g"];
                }
                else
                {
                    pl = (ExitGames.Client.Photon.Hashtable) PhotonNetwork.otherPlayers[i - 1].CustomProperties["g"];
                }

                if (pl != null)
                {
                    cached[i] = PvPPlayerData.Parse(pl);

                    if (i == 0)
                        cached[i].isLocalPlayer = true;

                    // localPosIndex and teamId are local assignments that are not kept in the
                    // network data, so they are copied from the previous entry with the same id.
                    for (int j = 0; j < mCachedPlayerDatas.Length; j++)
                    {
                        if (mCachedPlayerDatas[j] != null && mCachedPlayerDatas[j].id.Equals(cached[i].id))
                        {
                            cached[i].localPosIndex = mCachedPlayerDatas[j].localPosIndex;
                            cached[i].teamId = mCachedPlayerDatas[j].teamId;
                            break;
                        }
                    }

                    // Before the game starts on Game data, this loop leaves localPosIndex equal to
                    // i, because cached[i] is the highest filled slot at that moment.
                    if (!isGameStarted && dataIn == DataIn.Game)
                    {
                        for (int j = 0; j < cached.Length; j++)
                        {
                            if (cached[j] != null)
                            {
                                cached[i].localPosIndex = j;
                            }
                        }
                    }
                }
                else
                {
                    mCachedPlayerDatas[i] = null;
                }
            }
            else
            {
                mCachedPlayerDatas[i] = null;
            }
        }

        mCachedPlayerDatas = cached;
    }

    public virtual void CheckLoseLeaderEvent()
    {
    }


    public virtual void DispatchLeaderPosisionChangeEvent()
    {
    }


    protected void DispatchPlayerStateChangeEvent(DataIn dataIn)
    {
        // During replay waiting the room UI receives the requesters and newcomers instead of the
        // room's player cache.
        if (dataIn == DataIn.Room && roomCallback != null)
        {
            //neu la sau khi train xong thi update cac player moi connect den
            if (isReplayWaiting)
            {
                roomCallback.OnSomePlayerDataChangeEvent(GetReplayOrNewPlayer(), dataIn);
            }
            else
            {
                roomCallback.OnSomePlayerDataChangeEvent(mCachedPlayerDatas, dataIn);
            }
        }

        if (dataIn == DataIn.Game && gameCallback != null)
            gameCallback.OnSomePlayerDataChangeEvent(mCachedPlayerDatas, dataIn, mDisconnectedPlayerDatas);
    }


    /// <summary>
    /// Writes 1 or 0 to the room's "k" property. IsGameStarted reads it back, and
    /// LoadGamePlayComplete uses it to refuse a late start.
    /// </summary>
    protected void MarkRoomPlayingState(bool started)
    {
        Room room = PhotonNetwork.room;
        if (room != null)
        {
            ExitGames.Client.Photon.Hashtable props = room.CustomProperties;
            TrySetValue(ref props, "k", started ? 1 : 0);
            room.SetCustomProperties(props);
        }
    }


    protected bool IsGameStarted()
    {
        Room room = PhotonNetwork.room;
        if (room != null)
        {
            ExitGames.Client.Photon.Hashtable props = room.CustomProperties;
            if (props != null)
            {
                if ((int) TryGetValue(ref props, "k", 0) == 1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A missing key or a null value returns defaulValue. Callers cast the result, so the default's
    /// type must match the stored type.
    /// </summary>
    protected object TryGetValue(ref ExitGames.Client.Photon.Hashtable hashtable, string key, object defaulValue)
    {
        object value = null;
        hashtable.TryGetValue(key, out value);
        if (value != null)
            return value;

        return defaulValue;
    }

    /// <summary>
    /// The field is passed by ref so that it is nulled after stopping. Later checks then see that
    /// nothing is running.
    /// </summary>
    protected void CheckStopCorountine(ref Coroutine coroutine)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            if (coroutine == mWaitLoadingTimeOut)
            {
                BPDebug.LogMessage("Stop waiting ok!", false);
            }

            if (coroutine == mICountDown)
            {
                BPDebug.LogMessage("Stop count down ok!", false);
            }

            coroutine = null;
        }
    }

    protected void SendEventCallData(PvPSyncDataCode eventCode, object data)
    {
        // Sends the payload reliably with default options. The code byte is the PvPSyncDataCode
        // value.
        PhotonNetwork.networkingPeer.OpRaiseEvent((byte) eventCode, data, true, RaiseEventOptions.Default);
    }

    public void DispatchGameFlowEvent(PvPGameFlowEvent gameFlowEvent)
    {
        // Once the replay timeout has disconnected the client on purpose, the resulting
        // Disconnected event is hidden from the callbacks.
        if (forceDisconnectReplayTimeout && gameFlowEvent == PvPGameFlowEvent.Disconnected)
        {
            return;
        }

        if (gameFlowEvent == PvPGameFlowEvent.StartGame)
        {
            // StartGame fixes the match key, marks the room as playing and records the start time.
            privateKey = PvPSington<PvPPhotonEventHandler>.Instance.GetPrivateKey(mPvPGameConfig.maxPlayer);
            MarkRoomPlayingState(true);
            startPlayTime = Time.realtimeSinceStartup;

            //start endmatch timeout count down
            if (countdownEndMatchClock == null)
                countdownEndMatchClock = CountDownClock.CreateClockInstance(false);
            else
                countdownEndMatchClock.StopCount();

            // The end-match clock runs for five minutes from AsynDateTime's current time.
            // OnMatchEndTimeOutHandle runs if it expires.
            DateTime mLastEndTime = AsynDateTime.Instance.now + new TimeSpan(0, 5, 0);

            countdownEndMatchClock.StartCountDown(mLastEndTime, onTimeTickCallback, OnMatchEndTimeOutHandle);
        }

        if (gameFlowEvent == PvPGameFlowEvent.WinGame || gameFlowEvent == PvPGameFlowEvent.LoseGame)
        {
            // A result stops the match clock and records endPlayTime, which TotalMatchTime uses.
            endPlayTime = Time.realtimeSinceStartup;
            if (countdownEndMatchClock != null)
                countdownEndMatchClock.StopCount();

            if (gameCallback != null)
                gameCallback.ShowMsgWaitWhileCountdownResult(false);
        }

        if (gameFlowEvent == PvPGameFlowEvent.LoseGame)
        {
            // Each result type is forwarded only once per InitData. A repeat returns before the
            // callbacks, and the first result starts the replay window.
            if (isLoseEventFired)
                return;

            isLoseEventFired = true;

            //auto fire Opbet replay event
            StartCountDownReplay();
        }

        if (gameFlowEvent == PvPGameFlowEvent.WinGame)
        {
            if (isWinEventFired)
                return;

            isWinEventFired = true;

            //auto fire Opbet replay event
            StartCountDownReplay();
        }


        if (roomCallback != null)
            roomCallback.OnGameFlowEvent(gameFlowEvent);

        if (gameCallback != null)
            gameCallback.OnGameFlowEvent(gameFlowEvent);
    }

    void StartCountDownReplay()
    {
        if (gameCallback != null)
        {
            if (countdownReplay == null)
                countdownReplay = CountDownNumber.CreateClockInstance(false);
            else
                countdownReplay.StopCount();

            // The replay window opens 3 seconds after the result and ticks from 10 to 0 once per
            // second. Existing requesters are shown first.
            StartCoroutine(IDelayCallback(3, () =>
            {
                if (mReplayPlayers.Count > 0) gameCallback.OnReplayRequest(mReplayPlayers.Count);
                countdownReplay.StartCount(1, 10,
                    OnReplayCountdown);
            }));
        }
    }


    public void OnReplayCountdown(int remainSecond)
    {
        gameCallback.OnReplayRequest(mReplayPlayers.Count);
        gameCallback.OnReplayDelayCountdownTick(remainSecond);

        // At zero the client disconnects itself with forceDisconnectReplayTimeout set, which ends
        // the replay option.
        if (remainSecond == 0)
        {
            forceDisconnectReplayTimeout = true;
            PvPSington<PvPPhotonEventHandler>.Instance.Disconnect();
        }
    }


    public void onTimeTickCallback(string data)
    {
        //notify room
        if (gameCallback != null)
        {
            // Reads fields 1 and 2 as minutes and seconds. For example, "00:04:30" gives 4 × 60 +
            // 30 = 270, and "00:00:25" also fires the ending-soon event because it is within 30
            // seconds.
            string[] temp = data.Split(':');
            int value = (int.Parse(temp[1]) * 60) + int.Parse(temp[2]);

            if (temp[1].Equals("00") && int.Parse(temp[2]) <= 30)
            {
                gameCallback.OnCountDownEndingMatchTickEvent(value.ToString());
            }

            gameCallback.OnCountDownEndMatchTickEvent(value
                .ToString());
        }
    }

    //this call on master
    public virtual void OnMatchEndTimeOutHandle()
    {
    }

    protected IEnumerator IDelayCallback(float delay, System.Action callback)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
            callback();
    }

    /// <summary>
    /// Resets all per-match state and replay state, and rebuilds the collections at
    /// config.maxPlayer size. Most other methods need it to have run first, because
    /// mCachedPlayerDatas and the lists are created here.
    /// </summary>
    public virtual void InitData(PvPGameConfig config)
    {
        isReplayRoomPubished = false;
        forceDisconnectReplayTimeout = false;
        replayButQuit = 0;
        mReplayPlayers = new ArrayList();
        mCancelReplayPlayers = new ArrayList();
        mReplayNewConnectedPlayers = new ArrayList();
        tryRejoint = 0;
        isReconnectAndRejoining = false;
        ItemManager.forceWinTest = false;
        isLoseEventFired = false;
        isWinEventFired = false;
        eventLoadDoneSend = false;
        privateKey = 0;
        isAssignLocalPosIndex = false;
        syncEndgameWithWinPlayerData = false;
        receivedStopEvent = false;
        isTeamAssigned = false;
        isPauseWhilePlayingGame = false;
        isReturnFromBackgroundThread = false;
        forceChangeMasterClient = false;
        mPvPGameConfig = config;
        isDeath = false;
        isWaitingLoadingGamePlay = false;
        isWaitingDelayRoomPreview = false;
        isGameStarted = false;
        isReplayWaiting = false;
        mTriggerCountdownPlayer = null;
        kickOutPlayerList = new ArrayList();
        mCachedPlayerDatas = new PvPPlayerData[config.maxPlayer];
        opponentIds = new string[config.maxPlayer];
        mDisconnectedPlayerDatas = new ArrayList();

        // Called after the arrays exist, because it writes slot 0. The room is then marked as not
        // playing.
        DispatchGetInitPlayerDataEvent();
        MarkRoomPlayingState(false);
    }

    protected void DispatchGetInitPlayerDataEvent()
    {
        TSingleton<PvPPlayerEventHandler>.Instance.InitData();
        PvPPlayerData player = null;
        // If both callbacks are set, the game callback's data replaces the room callback's data.
        if (roomCallback != null)
            player = roomCallback.InitLocalPlayerData();

        if (gameCallback != null)
            player = gameCallback.InitLocalPlayerData();

        mCachedPlayerDatas[0] = player;

        ExitGames.Client.Photon.Hashtable properties = PvPPlayerData.CreateData(player);
        TSingleton<PvPPlayerEventHandler>.Instance.SetData(properties);
    }

    public void PublishLocalPlayerData(bool resetOnly)
    {
        // Always marks the room as not playing. A full publish also cancels any rejoin attempt and
        // resets the rejoin counters.
        MarkRoomPlayingState(false);

        if (resetOnly)
        {
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.ResetState, null);
        }
        else
        {
            if (mIReconnectAndRejoin != null)
                StopCoroutine(mIReconnectAndRejoin);

            tryRejoint = 0;
            isReconnectAndRejoining = false;
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.RoomDataChange, null);
        }
    }

    public void KickAllPlayer()
    {
        forceChangeMasterClient = false;
        Debug.Log("KickAllPlayer");

        // Only the master can kick. The list is cleared afterwards so the same players are not
        // kicked twice.
        if (kickOutPlayerList.Count > 0)
        {
            for (int i = 0; i < kickOutPlayerList.Count; i++)
            {
                Debug.Log("KickAllPlayer starting... ");
                PvPSington<PvPPhotonEventHandler>.Instance.KickPlayer((PhotonPlayer) kickOutPlayerList[i]);
                BPDebug.LogMessage("Kick player", false);
            }

            kickOutPlayerList.Clear();
        }
    }


    public PvPPlayerData LocalPlayer
    {
        get { return mCachedPlayerDatas[0]; }
    }

    protected ExitGames.Client.Photon.Hashtable LocalPlayerHashtable
    {
        // The hashtable is built from slot 0 through PvPPlayerData.CreateData each time it is
        // read.
        get { return PvPPlayerData.CreateData(LocalPlayer); }
    }

    protected void TrySetValue(ref ExitGames.Client.Photon.Hashtable hashtable, string key,
        object value)
    {
        if (hashtable.ContainsKey(key))
        {
            hashtable[key] = value;
        }
        else
        {
            hashtable.Add(key, value);
        }
    }


    public bool ForceChangeMasterClient
    {
        get { return forceChangeMasterClient; }
    }

    protected bool IsNoTriggerPlayerCounting()
    {
        return mTriggerCountdownPlayer == null;
    }

    public float MatchTime
    {
        // Example: a start at 10.0 and a current time of 73.456 give 63.46 seconds.
        get { return startPlayTime == 0 ? 0 : (float) Math.Round(Time.realtimeSinceStartup - startPlayTime, 2); }
    }

    public int TotalMatchTime
    {
        // Truncated to whole seconds, so 63.9 seconds becomes 63.
        get { return (int) (endPlayTime - startPlayTime); }
    }

    protected void ForceKickCheatPlayer(PhotonPlayer player)
    {
        Debug.LogError("Force kick cheat player");
        kickOutPlayerList.Add(player);

        // If the flagged player is the master, this client takes the master role and sets
        // forceChangeMasterClient, and the kick waits for KickAllPlayer. If this client is already
        // master, the kick happens at once.
        if (player.IsMasterClient)
        {
            forceChangeMasterClient = true;
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
        }
        else if (PhotonNetwork.isMasterClient)
        {
            KickAllPlayer();
        }
    }

    public int AverageCP()
    {
        int average = 0;
        int cacheCount = 0;
        // Integer average over the filled slots. Example: cp values 100 and 151 give 251 / 2 =
        // 125, and no filled slots give 0.
        for (int i = 0; i < mCachedPlayerDatas.Length; i++)
        {
            if (mCachedPlayerDatas[i] != null)
            {
                cacheCount++;
                average += mCachedPlayerDatas[i].cp;
            }
        }

        if (cacheCount > 0)
            average /= cacheCount;
        return average;
    }


    /// <summary>
    ///     /Khi mình vào phòng kiểm tra replay thì players là người tham gia các ván đấu trước
    /// </summary>
    PvPPlayerData[] GetReplayOrNewPlayer()
    {
        PvPPlayerData[] players;

        // Requesters come first and newcomers follow, but newcomers are only included after the
        // room has been published.
        if (isReplayRoomPubished && mReplayNewConnectedPlayers.Count > 0)
        {
            players = new PvPPlayerData[mReplayPlayers.Count + mReplayNewConnectedPlayers.Count];
            for (int i = 0; i < mReplayPlayers.Count; i++)
            {
                players[i] = (PvPPlayerData) mReplayPlayers[i];
            }

            for (int i = 0; i < mReplayNewConnectedPlayers.Count; i++)
            {
                players[i + mReplayPlayers.Count] = (PvPPlayerData) mReplayNewConnectedPlayers[i];
            }
        }
        else
        {
            players = new PvPPlayerData[mReplayPlayers.Count];
            for (int i = 0; i < mReplayPlayers.Count; i++)
            {
                players[i] = (PvPPlayerData) mReplayPlayers[i];
            }
        }

        return players;
    }


    public bool IsReplayWating
    {
        get { return isReplayWaiting; }
    }
}
