/*
 * Fetches saved game data for an id through the versioned load behaviour, sending the locally
 * stored version. It then hands success, the data, the returned version and the id to the caller.
 */
using System;
using UnityEngine;

public class LoadDataTask : MonoBehaviour
{
	private LoadGameVersionedBehaviour mLoadGameVersionedBehaviour;

	private bool isRequesting;

	private void Awake()
	{
		mLoadGameVersionedBehaviour = base.gameObject.AddComponent<LoadGameVersionedBehaviour>();
	}

	public void LoadData(string id, BraroTo.Data.DeviceType deviceType, Action<bool, string, int, string> OnComletedCallback)
	{
		// While a request is pending, further calls are dropped and their callbacks never run.
		if (!isRequesting)
		{
			isRequesting = true;
			Debug.LogError("Loading data ... id = " + id);
			int versionByID = SyncUtils.GetVersionByID(id);
			mLoadGameVersionedBehaviour.LoadGame(deviceType, id, versionByID, delegate(bool success, string newData, int newVersion)
			{
				isRequesting = false;
				Debug.LogError("Return data ... newVersion = " + newVersion);
				OnComletedCallback(success, newData, newVersion, id);
			});
		}
	}
}
