/// <summary>
/// Room manager that defers player list updates entirely to RoomManager.
/// </summary>
public class PVPTeamRoomManager : RoomManager
{
	public override void UpdatePlayerListUI(PvPPlayerData[] listPlayerDatas, DataIn dataPlace)
	{
		base.UpdatePlayerListUI(listPlayerDatas, dataPlace);
	}
}
