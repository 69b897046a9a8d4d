/*
 * Uploads a JSON snapshot of all PlayerPrefs data with the id's stored version, as the batch save
 * does. It also records the id as last synced and reports the outcome to an optional callback.
 */
using JsonFx.Json;
using System;
using UnityEngine;

public class SaveDataTask : MonoBehaviour
{
	private SaveGameVersionedBehaviour mSaveGameVersionedBehaviour;

	private bool isRequesting;

	private void Awake()
	{
		mSaveGameVersionedBehaviour = base.gameObject.AddComponent<SaveGameVersionedBehaviour>();
	}

	public void SaveData(string id, BraroTo.Data.DeviceType deviceType, SaveDataCompleteDelegage callback)
	{
		if (!isRequesting)
		{
			isRequesting = true;
			SavedDataVersioned data = new SavedDataVersioned();
			SyncData allPlayerPrefData = SyncDataUtil.GetAllPlayerPrefData();
			data.data = JsonWriter.Serialize(allPlayerPrefData);
			data.id = id;
			data.version = SyncUtils.GetVersionByID(id);
			mSaveGameVersionedBehaviour.SaveData(deviceType, data, delegate(bool success, bool accepted, string newData, int newVersion)
			{
				isRequesting = false;
				// Recorded on every reply, whether or not it succeeded.
				SyncUtils.SetLastSyncID(id);
				if (newVersion != -1)
				{
					SyncUtils.SaveVersionByID(id, newVersion);
				}
				// True only for this device's id when the sent version was 0 and the returned one
				// is above 1. For example, sending 0 and receiving 3 gives true, while receiving 1
				// gives false.
				bool arg = id.Equals(SyncUtils.GetDeviceId()) && data.version == 0 && newVersion > 1;
				if (callback != null)
				{
					callback(success, accepted, newData, newVersion, arg);
				}
			});
		}
	}
}
