/*
 * Creates or joins a room by code through PvPGameFlowHandler, after switching its event callback
 * to single PvP mode. Both paths build the config the same way from the room code, the gold bet
 * type and the 1vs1 clan type.
 */
using UnityEngine;

public class ClanPvPPhotonPUN : MonoBehaviour
{
    public void OnClickCreate(string roomCode)
    {
        TSingleton<PvPGameFlowHandler>.Instance.SetPhotoEventCallback(PVPMode.PVPSingle);
        TSingleton<PvPGameFlowHandler>.Instance.CreateRoomWithCode(CreateConfig(roomCode));
    }

    public void OnClickJoin(string roomCode)
    {
        TSingleton<PvPGameFlowHandler>.Instance.SetPhotoEventCallback(PVPMode.PVPSingle);
        TSingleton<PvPGameFlowHandler>.Instance.JoinRoomWithCode(CreateConfig(roomCode));
    }

    private static PvPGameConfig CreateConfig(string roomCode)
    {
        return PvPGameConfig.CreateGameConfig(2, 0, BetType.Gold, roomCode, PVPType.PvP1vs1Clan);
    }
}
