/*
 * Serializable record pairing a user id and name with an idLukyReward number.
 */
using System;

[Serializable]
public class UserLucky
{
	public string id;

	public string name;

	public int idLukyReward;
}
