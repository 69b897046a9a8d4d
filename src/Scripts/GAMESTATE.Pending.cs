using System.Collections.Generic;
using Clan;

public partial class GAMESTATE
{
	public static MemberInfo memberInfo = new MemberInfo();
	public static ReadTopClanTourResponse clanTourInfo;
	public static User Us = new User();
	public static List<User> USall = new List<User>();
	public static List<User> USfr = new List<User>();
	public static List<User> UScontry = new List<User>();
	public static List<User> friend = new List<User>();
	public static Award award = new Award();
	public static Award awardevent;

	public List<User> GetFriendByLevel(int level)
	{
		List<User> result = friend.FindAll(user => user.c == level);
		return result.Count > 0 ? result : null;
	}
}
