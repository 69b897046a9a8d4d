/*
 * Uploads a JSON snapshot of all PlayerPrefs data, tagged with the id and its stored version,
 * through the batch save behaviour. It then records the version the server returns.
 */
using JsonFx.Json;
using UnityEngine;

public class SaveBatchDataTask : MonoBehaviour
{
	private SaveGameVersionedBatchBehaviour mSaveGameVersionedBatchBehaviour;

	private bool isRequesting;

	private void Awake()
	{
		mSaveGameVersionedBatchBehaviour = base.gameObject.AddComponent<SaveGameVersionedBatchBehaviour>();
	}

	public void SaveData(string id, BraroTo.Data.DeviceType deviceType)
	{
		// Calls made while a save is pending are ignored.
		if (!isRequesting)
		{
			isRequesting = true;
			SavedDataVersioned savedDataVersioned = new SavedDataVersioned();
			SyncData allPlayerPrefData = SyncDataUtil.GetAllPlayerPrefData();
			savedDataVersioned.data = JsonWriter.Serialize(allPlayerPrefData);
			savedDataVersioned.id = id;
			savedDataVersioned.version = SyncUtils.GetVersionByID(id);
			mSaveGameVersionedBatchBehaviour.SaveDataBatch(deviceType, savedDataVersioned, delegate(int newVersion)
			{
				isRequesting = false;
				// -1 means no version came back, so the stored version is left unchanged.
				if (newVersion != -1)
				{
					SyncUtils.SaveVersionByID(id, newVersion);
				}
			});
		}
	}
}
