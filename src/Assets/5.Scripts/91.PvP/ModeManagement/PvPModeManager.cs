/*
 * Answers flow events on a PvP lobby screen. On LoadingWaitingRoom it picks the waiting-room scene
 * from arena mode, ItemManager.maxPlayer, the clan-tour flag and the handler's mode. On
 * ReplayTimeOut it leaves the room and returns to ArenaHome or Home.
 */
using ABIPlugins;
using BraroTo;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PvPModeManager : PvPRoomMonoBehaviour
{
    public bool isPVPTeam;
    /// <summary>
    /// Chooses RoomClanTour over RoomPVP2, and only for 2-player rooms.
    /// </summary>
    public bool isPvpClanTour;

    void Start()
    {
        ABIPlugins.Singleton<ABIPlugins.CrossAdsManager>.Instance.HideFloatAds();
    }

    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {

        Debug.Log("OnGameFlowEvent: " + eventType.ToString());
        switch (eventType)
        {
            case PvPGameFlowEvent.LoadingWaitingRoom:
                // Arena mode is checked first and wins over any player count.
                if (ItemManager.pvpMode == PvPMode.PVPArena)
                {
                    Singleton<WaitScene>.Instance.LoadScene("RoomArena");
                }
                else
                {
                    if (ItemManager.maxPlayer == 2)
                    {
                        if (isPvpClanTour)
                        {
                            Singleton<WaitScene>.Instance.LoadScene("RoomClanTour");
                        }
                        else
                        {
                            Singleton<WaitScene>.Instance.LoadScene("RoomPVP2");
                        }

                    }
                    // In 4-player rooms the handler's mode chooses between the team and
                    // free-for-all rooms; counts other than 2 or 4 load nothing.
                    if (ItemManager.maxPlayer == 4)
                    {
                        if (TSingleton<PvPGameFlowHandler>.Instance.mode == PVPMode.PVPTeam)
                        {
                            Singleton<WaitScene>.Instance.LoadScene("RoomPvPTeam");
                        }
                        else
                        {
                            Singleton<WaitScene>.Instance.LoadScene("RoomPvP");
                        }
                    }
                }
                
                break;

            case PvPGameFlowEvent.ReplayTimeOut:
                // The home scene is chosen only after the room has been left.
                TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() =>
                {
                    if (ItemManager.pvpMode == PvPMode.PVPArena)
                    {
                        Singleton<WaitScene>.Instance.LoadScene("ArenaHome");
                    }
                    else
                    {
                        Singleton<WaitScene>.Instance.LoadScene("Home");
                    }
                });
                break;

            default:
                break;
        }
    }

}
