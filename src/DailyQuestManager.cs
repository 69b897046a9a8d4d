/*
 * Picks one daily quest per category, tracks progress toward it and keeps everything in
 * PlayerPrefs. ActiveDailyQuest picks new quests only when the new-quest flag is 0, otherwise it
 * reloads saved ones. Gameplay code calls UpdateData with a category and quest id; progress counts
 * only if that id is the category's active quest, and Progress raises a per-category claim flag
 * once the required amount from LoadDataJson is reached. CheckTimePlay feeds elapsed seconds into
 * the play-time quest. GetNotifiCation reads the claim flags to decide whether a reward is
 * waiting.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyQuestManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the object survives scene loads, so the one instance lives for the whole
	/// session.
	/// </summary>
	public static DailyQuestManager instance;

	/// <summary>
	/// Active quest id per category; each is one of the ids in the matching questPool row.
	/// </summary>
	public static int campain_Quest, boss_Quest, endless_Quest, pvp_Quest, other_Quest, social_Quest;
	/// <summary>
	/// Accumulated progress per category, in the same order as the quest ids above.
	/// </summary>
	public static int campain_Value, boss_Value, endless_Value, pvp_Value, other_Value, social_Value;
	public static int countPVPWin;
	public static bool isGoEndless, isGoBoss, isGoSpin, isGoInvite, isGoVideo, isGoChest, isGoMiniship, isGoBossWorld, isGoChat;

	/// <summary>
	/// Non-zero means quests have already been chosen; ActiveDailyQuest sets it to 1 and never
	/// clears it.
	/// </summary>
	private const string PREF_NEW_DAILY_QUEST = "IsNewDailyQuest1";
	/// <summary>
	/// Id of the play-time quest, whose progress is stored in seconds but compared with its
	/// requirement in minutes.
	/// </summary>
	private const int QUEST_PLAY_TIME = 32;

	// quests the game counts, per type, in the order of the quest list (campaign, boss, endless, pvp, other, social)
	private static readonly int[][] questPool =
	{
		new[] { 1, 2, 3, 7 },
		new[] { 8, 9, 10, 11, 13 },
		new[] { 15, 16, 20 },
		new[] { 21, 22, 23, 24, 25, 27 },
		new[] { 28, 29, 30, 32 },
		new[] { 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45 }
	};

	/// <summary>
	/// Realtime mark up to which play time has already been credited.
	/// </summary>
	private float timePlayCounted;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		timePlayCounted = Time.realtimeSinceStartup;
		GetCurrentValue();
	}

	/// <summary>
	/// Reloads saved quests when the flag is set; otherwise picks fresh quests, zeroes progress,
	/// clears the six per-category claim flags and the three milestone flags (1, 3, 5), sets the
	/// flag and saves.
	/// </summary>
	public void ActiveDailyQuest()
	{
		if (PlayerPrefs.GetInt(PREF_NEW_DAILY_QUEST, 0) != 0)
		{
			GetCurrentValue();
			return;
		}
		campain_Quest = RandomQuest(0);
		boss_Quest = RandomQuest(1);
		endless_Quest = RandomQuest(2);
		pvp_Quest = RandomQuest(3);
		other_Quest = RandomQuest(4);
		social_Quest = RandomQuest(5);
		campain_Value = boss_Value = endless_Value = pvp_Value = other_Value = social_Value = 0;
		// Indices 1 to 6 match the index argument Progress uses for each category.
		for (int i = 1; i <= 6; i++)
		{
			PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString(), 0);
		}
		PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 0);
		PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 0);
		PlayerPrefs.SetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 0);
		PlayerPrefs.SetInt(PREF_NEW_DAILY_QUEST, 1);
		// Restarting the play-time mark keeps time from before the new quests out of their
		// progress.
		timePlayCounted = Time.realtimeSinceStartup;
		SavePrefCurrent();
	}

	/// <summary>
	/// Chooses a random id from the category's pool, keeping only ids that exist in the loaded
	/// quest list. With 20 entries loaded, the endless pool {15, 16, 20} stays whole; with 16 it
	/// becomes {15, 16}. If nothing remains, for example when no list is loaded, the pool's first
	/// id is returned.
	/// </summary>
	private static int RandomQuest(int type)
	{
		int count = LoadDataJson.instance != null && LoadDataJson.instance.listDailyQuest != null ? LoadDataJson.instance.listDailyQuest.Count : 0;
		List<int> pool = new List<int>();
		foreach (int id in questPool[type])
		{
			if (id <= count)
			{
				pool.Add(id);
			}
		}
		if (pool.Count == 0)
		{
			return questPool[type][0];
		}
		return pool[Random.Range(0, pool.Count)];
	}

	/// <summary>
	/// Credits only whole elapsed seconds and advances the mark by exactly that amount, so
	/// fractions carry over: after 2.7 s, 2 seconds are credited and 0.7 s stays pending.
	/// </summary>
	public void CheckTimePlay()
	{
		int seconds = (int)(Time.realtimeSinceStartup - timePlayCounted);
		if (seconds <= 0)
		{
			return;
		}
		timePlayCounted += seconds;
		UpdateData(seconds, TypeDailyQuest.OTHER, QUEST_PLAY_TIME);
	}

	/// <summary>
	/// Missing keys fall back to each pool's first id and zero progress.
	/// </summary>
	public static void GetCurrentValue()
	{
		campain_Quest = PlayerPrefs.GetInt("campain_Quest", questPool[0][0]);
		boss_Quest = PlayerPrefs.GetInt("boss_Quest", questPool[1][0]);
		endless_Quest = PlayerPrefs.GetInt("endless_Quest", questPool[2][0]);
		pvp_Quest = PlayerPrefs.GetInt("pvp_Quest", questPool[3][0]);
		other_Quest = PlayerPrefs.GetInt("other_Quest", questPool[4][0]);
		social_Quest = PlayerPrefs.GetInt("social_Quest", questPool[5][0]);
		campain_Value = PlayerPrefs.GetInt("campain_Value", 0);
		boss_Value = PlayerPrefs.GetInt("boss_Value", 0);
		endless_Value = PlayerPrefs.GetInt("endless_Value", 0);
		pvp_Value = PlayerPrefs.GetInt("pvp_Value", 0);
		other_Value = PlayerPrefs.GetInt("other_Value", 0);
		social_Value = PlayerPrefs.GetInt("social_Value", 0);
	}

	public static void SavePrefCurrent()
	{
		PlayerPrefs.SetInt("campain_Quest", campain_Quest);
		PlayerPrefs.SetInt("boss_Quest", boss_Quest);
		PlayerPrefs.SetInt("endless_Quest", endless_Quest);
		PlayerPrefs.SetInt("pvp_Quest", pvp_Quest);
		PlayerPrefs.SetInt("other_Quest", other_Quest);
		PlayerPrefs.SetInt("social_Quest", social_Quest);
		PlayerPrefs.SetInt("campain_Value", campain_Value);
		PlayerPrefs.SetInt("boss_Value", boss_Value);
		PlayerPrefs.SetInt("endless_Value", endless_Value);
		PlayerPrefs.SetInt("pvp_Value", pvp_Value);
		PlayerPrefs.SetInt("other_Value", other_Value);
		PlayerPrefs.SetInt("social_Value", social_Value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Adds value only when id equals the category's active quest, so reports for other quests are
	/// dropped; each category passes its own index 1 to 6 to Progress.
	/// </summary>
	public static void UpdateData(int value, TypeDailyQuest type, int id)
	{
		switch (type)
		{
			case TypeDailyQuest.CAMPAIN:
				if (campain_Quest == id) campain_Value = Progress(1, id, campain_Value, value);
				break;
			case TypeDailyQuest.BOSS:
				if (boss_Quest == id) boss_Value = Progress(2, id, boss_Value, value);
				break;
			case TypeDailyQuest.ENDLESS:
				if (endless_Quest == id) endless_Value = Progress(3, id, endless_Value, value);
				break;
			case TypeDailyQuest.PVP:
				if (pvp_Quest == id) pvp_Value = Progress(4, id, pvp_Value, value);
				break;
			case TypeDailyQuest.OTHER:
				if (other_Quest == id) other_Value = Progress(5, id, other_Value, value);
				break;
			case TypeDailyQuest.SOCIAL:
				if (social_Quest == id) social_Value = Progress(6, id, social_Value, value);
				break;
		}
	}

	/// <summary>
	/// Once the category's claim flag is non-zero, progress is frozen and returned unchanged.
	/// Otherwise value is added, converted to minutes for the play-time quest (125 seconds count as
	/// 2), compared with the requirement, and the flag set to 1 when met. The new total is written
	/// to its pref without calling PlayerPrefs.Save.
	/// </summary>
	private static int Progress(int index, int id, int current, int value)
	{
		string prefClaim = GAMESTATE.PREF_CLAIM_ITEM_QUEST + index.ToString();
		if (PlayerPrefs.GetInt(prefClaim, 0) != 0)
		{
			return current;
		}
		current += value;
		int done = id == QUEST_PLAY_TIME ? current / 60 : current;
		if (done >= GetRequire(id))
		{
			PlayerPrefs.SetInt(prefClaim, 1);
		}
		PlayerPrefs.SetInt(KeyValue(index), current);
		return current;
	}

	private static string KeyValue(int index)
	{
		switch (index)
		{
			case 1: return "campain_Value";
			case 2: return "boss_Value";
			case 3: return "endless_Value";
			case 4: return "pvp_Value";
			case 5: return "other_Value";
			default: return "social_Value";
		}
	}

	/// <summary>
	/// Returns int.MaxValue when the list is missing or the id is outside 1..Count, so such a quest
	/// can never complete.
	/// </summary>
	private static int GetRequire(int id)
	{
		if (LoadDataJson.instance == null || LoadDataJson.instance.listDailyQuest == null || id < 1 || id > LoadDataJson.instance.listDailyQuest.Count)
		{
			return int.MaxValue;
		}
		return LoadDataJson.instance.listDailyQuest[id - 1].require;
	}

	/// <summary>
	/// True as soon as any category flag equals 1. Values above 1, which this class never writes,
	/// count as finished quests. A milestone reward is pending when the finished count reaches 1, 3
	/// or 5 while that milestone flag is still 0. For example, 3 finished with milestone 1 claimed
	/// and milestone 3 unclaimed gives true.
	/// </summary>
	public static bool GetNotifiCation()
	{
		int done = 0;
		for (int i = 1; i <= 6; i++)
		{
			int state = PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + i.ToString(), 0);
			if (state == 1)
			{
				return true;
			}
			if (state > 1)
			{
				done++;
			}
		}
		return (done >= 1 && PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 1.ToString(), 0) == 0)
			|| (done >= 3 && PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 3.ToString(), 0) == 0)
			|| (done >= 5 && PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_DAILY_QUEST + 5.ToString(), 0) == 0);
	}
}
