/*
 * Starts Firebase when the component starts and, on success, initializes remote config.
 * Gettop30scorebylive reads the whole users node, builds a User from each dictionary entry, keeps
 * the 30 highest by field a in GAMESTATE.USall and reports through the callback. success gates all
 * loading; loadSuccsess records the last load's outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Firebase;
using Firebase.Database;
using UnityEngine;

public class FirebaseManager : MonoBehaviour
{
	public static bool GEttop30 = true;

	private const string NODE_USERS = "users";
	private const int TOP_COUNT = 30;

	public bool success;
	public bool loadSuccsess;

	void Start()
	{
		StartCoroutine(InitFirebase());
	}

	IEnumerator InitFirebase()
	{
		Task<DependencyStatus> task = FirebaseApp.CheckAndFixDependenciesAsync();
		// Polling IsCompleted each frame keeps the check off the main thread's blocking path while
		// letting the coroutine continue on it.
		yield return new WaitUntil(() => task.IsCompleted);
		// Faulted or cancelled tasks are checked first because reading Result on them would throw.
		success = !task.IsFaulted && !task.IsCanceled && task.Result == DependencyStatus.Available;
		if (!success)
		{
			Debug.LogError("Could not resolve all Firebase dependencies");
		}
		else
		{
			TSingleton<FBRemoteConfigManager>.Instance.InitRemoteConfig(1, null);
		}
	}

	public void Gettop30scorebylive(Action<bool> callback)
	{
		// Before Firebase is ready the callback gets false at once and no coroutine starts.
		if (!success)
		{
			callback?.Invoke(false);
			return;
		}
		StartCoroutine(LoadTop30(callback));
	}

	IEnumerator LoadTop30(Action<bool> callback)
	{
		Task<DataSnapshot> task = FirebaseDatabase.DefaultInstance.GetReference(NODE_USERS).GetValueAsync();
		yield return new WaitUntil(() => task.IsCompleted);
		if (task.IsFaulted || task.IsCanceled)
		{
			loadSuccsess = false;
			callback?.Invoke(false);
			yield break;
		}
		List<User> users = new List<User>();
		// Non-dictionary values, such as an empty node, leave the list empty, which still counts
		// as a successful load.
		Dictionary<string, object> all = task.Result.Value as Dictionary<string, object>;
		if (all != null)
		{
			foreach (object entry in all.Values)
			{
				Dictionary<string, object> data = entry as Dictionary<string, object>;
				if (data != null)
				{
					users.Add(ToUser(data));
				}
			}
		}
		// The ordering is stable, so equal scores keep the order the snapshot listed them.
		GAMESTATE.USall = users.OrderByDescending(u => u.a).Take(TOP_COUNT).ToList();
		loadSuccsess = true;
		callback?.Invoke(true);
	}

	private static User ToUser(Dictionary<string, object> data)
	{
		User user = new User();
		user.n = GetString(data, "n");
		user.a = GetInt(data, "a");
		user.h = GetInt(data, "h");
		user.k = GetString(data, "k");
		user.idCountry = GetString(data, "idCountry");
		return user;
	}

	/// <summary>
	/// A missing or null key gives 0; Convert.ToInt32 accepts the long values the database returns
	/// for whole numbers.
	/// </summary>
	private static int GetInt(Dictionary<string, object> data, string key)
	{
		object value;
		return data.TryGetValue(key, out value) && value != null ? Convert.ToInt32(value) : 0;
	}

	/// <summary>
	/// A missing or null key gives an empty string.
	/// </summary>
	private static string GetString(Dictionary<string, object> data, string key)
	{
		object value;
		return data.TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
	}
}
