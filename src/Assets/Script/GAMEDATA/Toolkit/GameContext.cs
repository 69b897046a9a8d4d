/*
 * Shared mutable state for the current play session, reached through the TSingleton instance. It
 * holds pause and spawn timing, the tutorial bonus schedules, cached PvP leaderboard results, and
 * sync and server options. Nothing here enforces an order of use; callers read and write the
 * public fields directly.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GameContext : TSingleton<GameContext>
{
    public bool isPause = false;
    public float pauseTime;
    public float lastSpawShipTime = 0;
    public float lastSpawBonusTime = 0;
    public float lastSpawSuperTime = 0;
    public bool isTutorial = false;
    public int[] tutorialWave1BonusIndexConfig = { 4, 9, 14, 17, 20, 35 };
    public int[] tutorialWave2BonusIndexConfig = { 8, 10, 15, 20, 23, 30, 35, 39};
    public int nextBonusIndex;
    public int tutorialChangeShipIndex = 40;

    public bool globalPVPBoard;
    public List<BraroTo.Data.PvPUserScore> GlobalPVPTopUsers;
    public string MyGlobalPVPRank;
    public List<BraroTo.Data.PvPUserScore> PVPTopUserByBadge;
    public string MyBagdePVPRank;
    public BraroTo.Data.PvPUserScore lastPvPUserScore = null;

    public float lastSendSyncData = 0;
    public bool firstWave = true;
    public bool enableDropShipTutorial = false;

    /// <summary>
    /// Starts from SyncDataUtil.MAX_LEVEL when the instance is constructed.
    /// </summary>
    public int maxLevelCampain = SyncDataUtil.MAX_LEVEL;
    public int syncGameProgessDuration;

    public bool usingAbiServerForGlobalLeaderboard = true;
    public bool usingAbiServerForSaveGame = true;
}
