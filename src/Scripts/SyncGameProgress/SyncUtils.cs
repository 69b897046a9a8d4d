/*
 * Static helpers that keep sync state in PlayerPrefs: version per id, last synced id, prevent id,
 * validated link id, failed link id and the force-revert flag. They also map account types to
 * device types and id slots. The string "delete" methods store an empty string, and the matching
 * Has methods treat empty as absent.
 */
using System;
using BraroTo.Data;
using UnityEngine;
using DeviceType = BraroTo.Data.DeviceType;

public static class SyncUtils
{
    /// <summary>
    /// Reports only whether any network is reachable, not whether a request will succeed.
    /// </summary>
    public static bool IsNetworkAvailable => Application.internetReachability != NetworkReachability.NotReachable;

    public static bool IsSendDurationPassed(string id, float durationInSeconds)
    {
        TimeSpan value = TimeSpan.FromSeconds(durationInSeconds);
        DateTime date = DataTimeUtils.GetDate(id);
        // Strictly later than stored time plus duration: with 300 seconds, a call 301 seconds
        // after the stored time returns true and stamps the current time, one at 299 seconds
        // returns false and leaves it as it is.
        if (DateTime.Compare(DateTime.Now, date + value) > 0)
        {
            DataTimeUtils.SetDate(id, DateTime.Now);
            return true;
        }
        return false;
    }

    public static void SetForceRevertingState(bool isForceReverting)
    {
        // Stored as the int 1 or 0 in PlayerPrefs.
        PlayerPrefs.SetInt("forceReverting", isForceReverting ? 1 : 0);
    }

    public static bool IsForceReverting()
    {
        return PlayerPrefs.GetInt("forceReverting", 0) == 1;
    }

    public static int GetVersionByID(string id)
    {
        // Stored per id under "version" plus the id; an absent key reads as 0, the same value
        // ResetVersionByID writes.
        return PlayerPrefs.GetInt("version" + id, 0);
    }

    public static void SaveVersionByID(string id, int version)
    {
        Debug.Log("SetVersionByID = " + id + " version = " + version);
        PlayerPrefs.SetInt("version" + id, version);
    }

    public static void ResetVersionByID(string id)
    {
        SaveVersionByID(id, 0);
    }

    public static void DeleteMissLinkID()
    {
        // Stores an empty string rather than removing the key; HasMissLinkID treats that as no
        // failed link.
        PlayerPrefs.SetString("linkFaild", string.Empty);
    }

    public static void SaveLinkValidateId(string id)
    {
        PlayerPrefs.SetString("linkValidate", id);
    }

    public static string GetLinkValidateId()
    {
        return PlayerPrefs.GetString("linkValidate", string.Empty);
    }

    public static void DeleteLinkValidateId()
    {
        PlayerPrefs.SetString("linkValidate", string.Empty);
    }

    public static void MissLinkID(string id)
    {
        PlayerPrefs.SetString("linkFaild", id);
    }

    public static string GetMissLinkID()
    {
        return PlayerPrefs.GetString("linkFaild", string.Empty);
    }

    public static bool HasMissLinkID()
    {
        return !string.IsNullOrEmpty(PlayerPrefs.GetString("linkFaild", string.Empty));
    }

    public static bool HasPreventID()
    {
        return !string.IsNullOrEmpty(PlayerPrefs.GetString("preventId", string.Empty));
    }

    public static void PreventId(string id)
    {
        PlayerPrefs.SetString("preventId", id);
    }

    public static void DeletePreventID()
    {
        PlayerPrefs.SetString("preventId", string.Empty);
    }

    public static string GetPreventId()
    {
        return PlayerPrefs.GetString("preventId", string.Empty);
    }

    public static string GetLastSyncID()
    {
        // Defaults to the device id when never set, so a fresh install counts as already synced to
        // this device.
        return PlayerPrefs.GetString("lastSyncId", GetDeviceId());
    }

    public static void SetLastSyncID(string id)
    {
        PlayerPrefs.SetString("lastSyncId", id);
    }

    public static string GetDeviceId()
    {
        // Unity's per-device identifier, used as the fallback sync id throughout.
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static DeviceType GetDeviceTypeByAccountType(AccountType accountType)
    {
        // Only Facebook maps to FACEBOOK; every other type, including None, gives WINDOW.
        if (accountType == AccountType.Facebook)
        {
            return DeviceType.FACEBOOK;
        }
        if (accountType == AccountType.Google)
        {
            return DeviceType.WINDOW;
        }
        if (accountType == AccountType.GameCenter)
        {
            return DeviceType.WINDOW;
        }
        return DeviceType.WINDOW;
    }

    public static string[] GetIdListByAccountType(AccountType type, string id)
    {
        // Three slots, indexed Facebook 0, Google 1, Game Center 2; slots not filled stay null,
        // and None leaves all three null.
        string[] array = new string[3];
        switch (type)
        {
        case AccountType.Facebook:
            array[0] = id;
            break;
        case AccountType.Google:
            array[1] = id;
            break;
        case AccountType.GameCenter:
            array[2] = id;
            break;
        }
        return array;
    }
}
