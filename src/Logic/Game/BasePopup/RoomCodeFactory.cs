/// <summary>
/// Maps six-digit room codes to a bet type and coin amount using the leading digit. Codes outside
/// 100000 to 999999 give Null. Dividing by 100000 takes the leading digit: 512345 gives 5, so
/// Crystal5 and 5 coins; 312345 gives Null and 0 coins.
/// </summary>
public class RoomCodeFactory
{
    public const int MIN_ROOM_CODE = 100000;
    public const int MAX_ROOM_CODE = 999999;

    public static BetTypeAmount ConvertRoomCodeToBetType(int roomCode)
    {
        if (roomCode < MIN_ROOM_CODE || roomCode > MAX_ROOM_CODE)
        {
            return BetTypeAmount.Null;
        }
        switch (roomCode / MIN_ROOM_CODE)
        {
            case 5:
                return BetTypeAmount.Crystal5;
            case 7:
                return BetTypeAmount.Crystal7;
            default:
                return BetTypeAmount.Null;
        }
    }

    public static int RoomCodeToCoin(int roomCode)
    {
        switch (ConvertRoomCodeToBetType(roomCode))
        {
            case BetTypeAmount.Crystal5:
                return 5;
            case BetTypeAmount.Crystal7:
                return 7;
            default:
                return 0;
        }
    }
}
