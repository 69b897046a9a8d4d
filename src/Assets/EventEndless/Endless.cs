/*
 * In Start, fills one endless leaderboard row from the shared list entry chosen by rank, setting
 * the name, wave, flag, avatar and time texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Endless : MonoBehaviour
{
	public UserEndless thisUser;

	public int rank;

	public Text time;

	public Text highWave;

	public Text name;

	public Image avatar;

	public Image Flag;

	private void Start()
	{
		// rank counts from 1, so rank 1 reads index 0; rank must lie between 1 and the list count.
		thisUser = GAMESTATE.ENDLESS[rank - 1];
		name.text = thisUser.name;
		highWave.text = thisUser.hightWave.ToString();
		Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, thisUser.id);
		time.text = ReturnTime(thisUser.Second);
		Flag.sprite = TSingleton<FlagManager>.Instance.GetCountryFlag(thisUser.idCountry);
	}

	public string ReturnTime(int second)
	{
		// When both Now calls return the same instant, the span is second seconds. For example,
		// 3725 gives 1:02:05, and because Hours drops whole days, 90000 gives 1:00:00.
		TimeSpan timeSpan = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(second) - Singleton<TimeFromToGoogle>.Instance.Now();
		string result = $"{timeSpan.Hours}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}";
		return result;
	}
}
