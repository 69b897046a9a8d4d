/// <summary>
/// Declares callback signatures for room join data and an opponent position index, plus two small
/// enums.
/// </summary>
public delegate void JoinRoomDataCallback(JoinPvPSurvivalResponse roomData);

public delegate void OpponentPVPSuperWingStartEvent(int localPlayerPositionIndex);

public enum RoomStatus
{
	WAITING = 0,
	PLAYING = 1,
	FINISHED = 2
}

public enum GroupGoldCrystal
{
	GOLD_MIN = 0,
	GOLD_MAX = 1,
	CRYSTAL = 2
}
