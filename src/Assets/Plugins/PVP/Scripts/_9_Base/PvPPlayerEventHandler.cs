/*
 * Keeps one cached table of local player custom properties and sends the whole table to Photon on
 * every sync; on the receiving side it turns another player's changed properties back into calls
 * on eventInterface. The sender writes the event code under "c" and the payload under a key chosen
 * per event, and PvPPhotonEventHandler reads "c" when properties change and passes both to
 * OnReceivedSyncData, which parses the matching key. InitData must run before SetData or
 * SendSyncData, and eventInterface must be set, as PvPGameFlowHandler.SetPhotoEventCallback does,
 * before sync data arrives.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class PvPPlayerEventHandler : TSingleton<PvPPlayerEventHandler>
{
    /// <summary>
    /// The whole table is resent on each sync, so values such as the death flag stay in the
    /// player's properties until ResetState clears them.
    /// </summary>
    Hashtable cachedPlayerProps;
    public IPvPEventInterface eventInterface=null;
    public void InitData()
    {
        cachedPlayerProps = new Hashtable();
        cachedPlayerProps.Add("j", null);
        cachedPlayerProps.Add("d", 0);
        cachedPlayerProps.Add("f", 0);
        cachedPlayerProps.Add("l", 0);
        cachedPlayerProps.Add("m", 0);
        cachedPlayerProps.Add("i", null);
        cachedPlayerProps.Add("h", null);
    }

    /// <summary>
    /// Stores the initial data under "g", adding the key because InitData does not create it.
    /// </summary>
    public void SetData(ExitGames.Client.Photon.Hashtable initPlayerData)
    {
        if (cachedPlayerProps.ContainsKey("g"))
            cachedPlayerProps["g"] = initPlayerData;
        else
            cachedPlayerProps.Add("g", initPlayerData);
    }

    public void SendSyncData(PvPSyncDataCode eventCode, object data = null)
    {
        // Recorded first so that receivers know which payload key this update carries.
        cachedPlayerProps["c"] = (byte) eventCode; //record event code
        switch (eventCode)
        {
            case PvPSyncDataCode.RequestReplay:
                cachedPlayerProps["j"] = data;
                break;
            case PvPSyncDataCode.LoadGamePlayCompleted:
                cachedPlayerProps["d"] = data;
                break;
            case PvPSyncDataCode.Death:
                // The payload under "h" is replaced only when data is given; otherwise the
                // previous value is sent again.
                cachedPlayerProps["f"] = 1;
                if (data != null)
                    cachedPlayerProps["h"] = data;
                break;
            case PvPSyncDataCode.StartCountDown:
                cachedPlayerProps["l"] = 1;
                cachedPlayerProps["i"] = data;
                break;
            case PvPSyncDataCode.StopCountDown:
                cachedPlayerProps["m"] = 1;
                cachedPlayerProps["i"] = null;
                break;
            case PvPSyncDataCode.RoomDataChange:
            case PvPSyncDataCode.GameDataChange:
                // A null data leaves the earlier "g" value in place.
                if (data != null)
                    cachedPlayerProps["g"] = data;
                break;
            // Returns every InitData key to its starting value and clears "g"; "am" keeps its
            // value.
            case PvPSyncDataCode.ResetState:
                cachedPlayerProps["d"] = 0;
                cachedPlayerProps["f"] = 0;
                cachedPlayerProps["j"] = null;
                cachedPlayerProps["m"] = 0;
                cachedPlayerProps["g"] = null;
                cachedPlayerProps["l"] = 0;
                cachedPlayerProps["h"] = null;
                cachedPlayerProps["i"] = null;
                break;
            case PvPSyncDataCode.ResetLoadRoomCompleted:
                cachedPlayerProps["d"] = 0;
                break;
            case PvPSyncDataCode.EndGamePlayersData:
                // "am" is added on first use, since InitData does not create it.
                cachedPlayerProps["am"] = data;
                break;
        }
        // Sends the entire cached table, not only the key changed above.
        PhotonNetwork.player.SetCustomProperties(cachedPlayerProps);
    }

    public void OnReceivedSyncData(PhotonPlayer player, PvPSyncDataCode pvpEventCode, Hashtable props)
    {
        if (props != null)
        {
            switch (pvpEventCode)
            {
                case PvPSyncDataCode.LoadGamePlayCompleted:
                    // Each case reads the payload key that the sender's matching SendSyncData case
                    // wrote; for example Death reads "h" and RequestReplay reads "j".
                    eventInterface.OnOpponentLoadGameCompleted();
                    break;
                case PvPSyncDataCode.Death:
                    PvPPlayerData deathPlayer = PvPPlayerData.Parse((Hashtable) props["h"]);
                    eventInterface.OnOpponentDeath(deathPlayer);
                    break;
                case PvPSyncDataCode.GameDataChange:
                    eventInterface.OnOpponentDataChange(DataIn.Game);
                    break;
                case PvPSyncDataCode.RoomDataChange:
                    eventInterface.OnOpponentDataChange(DataIn.Room);
                    break;
                // ResetState raises no event on the receiving side.
                case PvPSyncDataCode.ResetState:
                    break;
                case PvPSyncDataCode.RequestReplay:
                    PvPPlayerData replayPlayer =
                        PvPPlayerData.Parse((Hashtable) props["j"]);
                    eventInterface.OnReplayRequestEvent(replayPlayer);
                    break;
                case PvPSyncDataCode.StartCountDown:
                    PvPPlayerData startPlayer =
                        PvPPlayerData.Parse((Hashtable) props["i"]);
                    eventInterface.OnStartCountDown(startPlayer);
                    break;
                case PvPSyncDataCode.StopCountDown:
                    eventInterface.OnStopCountDown();
                    break;
                case PvPSyncDataCode.EndGamePlayersData:
                    var wrapData = (Hashtable) props["am"];
                    // The layout of "am" is read according to the local config: the two 2vs2 types
                    // expect win1, win2, lose1 and lose2.
                    PvPGameConfig config = PvPGameFlowHandler.Instance.Config;
                    var winPlayers = default(PvPPlayerData[]);
                    var losePlayers = default(PvPPlayerData[]);
                    if (config.pvpType == PVPType.PvP2vs2|| config.pvpType== PVPType.PvP2vs2Super)
                    {
                        // A missing key is logged and leaves that slot null, so the arrays passed
                        // on can contain nulls.
                        winPlayers = new PvPPlayerData[2];
                        if (wrapData.ContainsKey("win1"))
                            winPlayers[0] = PvPPlayerData.Parse((Hashtable) wrapData["win1"]);
                        else
                            Debug.LogError("Key not exit!");
                        if (wrapData.ContainsKey("win2"))
                            winPlayers[1] = PvPPlayerData.Parse((Hashtable) wrapData["win2"]);
                        else
                            Debug.LogError("Key not exit!");

                        losePlayers = new PvPPlayerData[2];
                        if (wrapData.ContainsKey("lose1"))
                            losePlayers[0] = PvPPlayerData.Parse((Hashtable) wrapData["lose1"]);
                        else
                            Debug.LogError("Key not exit!");
                        if (wrapData.ContainsKey("lose2"))
                            losePlayers[1] = PvPPlayerData.Parse((Hashtable) wrapData["lose2"]);
                        else
                            Debug.LogError("Key not exit!");
                    }
                    else
                    {
                        // Other types have one winner under win1 and maxPlayer-1 losers; for
                        // example with maxPlayer 4, i=0 reads win1 and i=1..3 read lose1..lose3
                        // into losePlayers[0..2].
                        winPlayers = new PvPPlayerData[1];
                        losePlayers = new PvPPlayerData[config.maxPlayer - 1];
                        int count = 1;
                        string key=string.Empty;
                        for (int i = 0; i < config.maxPlayer; i++)
                        {
                            if (i == 0)
                            { key = "win" + 1;
                                if (wrapData.ContainsKey(key))
                                    winPlayers[0] = PvPPlayerData.Parse((Hashtable) wrapData[key]);
                                else
                                    Debug.LogError("Key not exit!");
                            }
                            else
                            {
                                // count starts at 1 and rises once for each i from 1, so the lose
                                // key number always equals i.
                                key = "lose" + count;
                                if (wrapData.ContainsKey(key))
                                    losePlayers[i-1] = PvPPlayerData.Parse((Hashtable) wrapData[key]);
                                else
                                    Debug.LogError("Key not exit!");
                                count++;
                            }
                        }
                    }



                    // Reached even when keys were missing, passing on any null slots.
                    eventInterface.OnSyncEndgameWithWinPlayerData(winPlayers, losePlayers);
                    break;
            }
        }
    }
}
