public class PvPGameConfig
{
	public PVPType pvpType;
	public int bet;
	public BetType betType;
	public int[] roomFilters;
	public int roomFilterIndex;
	public string password;
	public int maxPlayer;
	public int roomDelayTime;

	/// <summary>
	/// roomFilters stays null and roomFilterIndex stays 0; the defaults are a 1vs1 game with an
	/// empty password and a room delay of 3.
	/// </summary>
	public static PvPGameConfig CreateGameConfig(int maxPlayer, int bet, BetType betType, string pasword = "",
		PVPType type = PVPType.PvP1vs1,
		int roomDelayTime = 3)
	{
		return new PvPGameConfig
		{
			maxPlayer = maxPlayer,
			bet = bet,
			betType = betType,
			password = pasword,
			pvpType = type,
			roomDelayTime = roomDelayTime
		};
	}
}
