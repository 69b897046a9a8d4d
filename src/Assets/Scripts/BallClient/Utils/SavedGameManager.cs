/*
 * Keeps the saved player preferences in step with a server copy keyed by device ID or Facebook ID.
 * SyncOnReinstall runs on first open and SysnOnFacebookLogin on the first Facebook login; each
 * fetches the remote copy and lets the caller confirm before it overwrites local preferences.
 * SendSyncData uploads all preferences under the Facebook ID and the device ID. PlayerPrefs flags
 * record progress, so each fetch runs once per install unless a request error restores its flag.
 * Each upload waits for its download step to be marked successful unless forced.
 */
using System;
using UnityEngine;
using BraroTo;
using BraroTo.Data;
using Newtonsoft.Json;

/// <summary>
/// Result callback for a remote fetch. Success is true only when data is offered for confirmation,
/// and the handler then calls the supplied Action&lt;bool&gt; with the user's choice. When success
/// is false, both data and that action are null.
/// </summary>
public delegate void SysnFacebookDataEvent(SyncData data, bool success, Action<bool> callback);

public class SavedGameManager : TSingleton<SavedGameManager>
{
    public bool isSyncing
    {
        get;
        private set;
    }
    public bool isSyncingFB
    {
        get;
        private set;
    }
    private bool responseSuccess = false;
    private bool timeoutCallbacked = false;
    private float minDuration = 0;
    private string facebookId;
    private float delaySendDataOnStart;
    /// <summary>
    /// SendSyncData and both fetch methods check this switch; nothing in this class changes it.
    /// </summary>
    private bool enable = true;

    /// <summary>
    /// Runs up to two independent uploads, one under the Facebook ID and one under this platform's
    /// device ID. Each records its last sync time only on success. forceSend bypasses the success
    /// flags and timing checks.
    /// </summary>
    public void SendSyncData(string facebookId = "", bool forceSend = false)
    {
        if(!enable || !IsNetworkAvailable)
            return;
        
        // An empty argument keeps the stored Facebook ID. The Facebook upload below tests the
        // argument, not the stored ID, so a call without an ID skips it.
        if (!string.IsNullOrEmpty(facebookId))
            this.facebookId = facebookId;
        
        SyncData data = new SyncData();
        // Sysn due to new special reason
        if (!string.IsNullOrEmpty(facebookId) && (IsSyncedFromFBSuccess || forceSend) && (IsSendDurationPassed(SyncType.FacebookId) || forceSend))
        {
            data = SyncDataUtil.GetAllPlayerPrefData();
            SendData(data, SyncType.FacebookId, (bool success) =>
            {
                if(success)
                    SetLastSyncTime(SyncType.FacebookId);
            });
        }
        
        // Sysn normaly game action
        if (IsDataSyncOnReinstallSuccess || forceSend)
        {
            // The device upload is reached only after SyncOnReinstall has marked sysnSuccess, or
            // when forced.
            SyncType type = GetDeviceSysnType();
            if (IsSendDurationPassed(type) || forceSend)
            {
                data = SyncDataUtil.GetAllPlayerPrefData();
                SendData(data, type, (bool success) =>
                {
                    if(success)
                        SetLastSyncTime(type);
                });
            }
        }
    }

    //When player logined Facebook sucess => check necessary sysn data by facebook id
    public void SysnOnFacebookLogin(string facebookId, SysnFacebookDataEvent SysnDatavent = null)
    {
        // When disabled or offline the event fires at once with null data and success false.
        if(!enable || !IsNetworkAvailable)
        {
            if (SysnDatavent != null)
                SysnDatavent(null, false, null);
            return;
        }

        if (!string.IsNullOrEmpty(facebookId))
        {
            this.facebookId = facebookId;

            // Runs only on the first Facebook login of the install and never overlaps itself;
            // later calls return without raising the event.
            if (IsFirstFBLogin == true && isSyncingFB == false)
            {
                // The first-login flag is cleared before the fetch, so a repeat call is refused. A
                // request error sets it back below, so the next login retries.
                MarkFirstFBLoginSuccess();
                isSyncingFB = true;
                LoadRemoteData(SyncType.FacebookId, delegate (SyncData data, bool haveError)
                {

                    if (IsValideData(data))
                    {
                        // Only data last saved from another device is offered. Data from this
                        // device, or with no device ID, is marked synced without asking.
                        if (IsExitOtherDeviceData(data))
                        {
                            if (SysnDatavent != null)
                            {
                                SysnDatavent(data, true, delegate (bool userAgree)
                                {
                                    if (userAgree)
                                    {
                                        // Counts this adoption against the per-account device
                                        // limit; the counter is written along with the data.
                                        data.syncCounter++;
                                        SyncDataUtil.SetAllPlayerPrefData(data);
                                        MarkSyncedFBSuccess();
                                    }

                                });
                            }
                        }
                        else
                            MarkSyncedFBSuccess();
                    }
                    else
                    {
                        // Only a request error restores firstFBLogin. Missing data, or data over
                        // the limit, leaves the first login used up.
                        if(haveError)
                            PlayerPrefs.SetInt("firstFBLogin", 1);
                    }
                    // These lines run right after the event is raised, not after the user answers.
                    isSyncingFB = false;
                    MarkDidSyncFromFirebaseFinish();
                }, 10);
            }
        }
        else
        {
            if (SysnDatavent != null)
                SysnDatavent(null, false, null);
        }
    }

    /// <summary>
    /// Passes non-null data whose syncCounter is below MAX_DEVICE_PER_FB_ACCOUNT. If that limit
    /// were 3, counters 0 to 2 would pass and 3 would fail.
    /// </summary>
    public bool IsValideData(SyncData data)
    {
        return data != null && data.syncCounter < SGConst.MAX_DEVICE_PER_FB_ACCOUNT;
    }

    /// <summary>
    /// Expects non-null data, which the caller ensures through IsValideData.
    /// </summary>
    public bool IsExitOtherDeviceData(SyncData data)
    {
        return !string.IsNullOrEmpty(data.deviceId) && data.deviceId != GetDeviceId();
    }

    /// <summary>
    /// Runs once per install on first open and fetches the copy saved under this platform's device
    /// ID. Every branch raises a non-null event.
    /// </summary>
    public void SyncOnReinstall (SysnFacebookDataEvent sysnDataEvent)
    {
        if(!enable || !IsNetworkAvailable)
        {
            if (sysnDataEvent != null)
                sysnDataEvent(null, false, null);
            return;
        }

        if (IsFirstOpen && isSyncing == false)
        {
            // firstOpen is cleared before the fetch; only a request error sets it back so the next
            // launch retries.
            MarkPassFirstOpen();
            //Sync on new device (1)/ re-install game (2)
            SyncType type = GetDeviceSysnType();

            //Sysn process: sysn data on server to this device start
            isSyncing = true;
            LoadRemoteData(type, delegate (SyncData data, bool haveError)
            {

                // Unlike the Facebook path, this accepts a copy from any named device, this one
                // included, while reinstallSyncCounter is below MAX_REINSTALL_PERMISS.
                if (data != null && !string.IsNullOrEmpty(data.deviceId) && 
                    data.reinstallSyncCounter < SGConst.MAX_REINSTALL_PERMISS)
                {
                    if(sysnDataEvent != null)
                    {
                        sysnDataEvent (data, true, delegate (bool userAgree) 
                        {
                            if(userAgree)
                            {
                                data.reinstallSyncCounter++;
                                SyncDataUtil.SetAllPlayerPrefData(data);
                            }
                            // Marked whether or not the user accepts, so declining still lets
                            // SendSyncData upload under the device ID.
                            MarkSysnedOnNewOrReInstallSuccess();
                        });
                    }
                    else
                        MarkSysnedOnNewOrReInstallSuccess();
                }
                else
                {
                    // A request error lets the next launch retry. An empty or exhausted result
                    // counts as finished and unlocks device uploads.
                    if(haveError)
                        PlayerPrefs.SetInt("firstOpen", 1);
                    else
                        MarkSysnedOnNewOrReInstallSuccess();
                    if (sysnDataEvent != null)
                        sysnDataEvent(null, false, null);
                }
                isSyncing = false;
            }, 10);
        }
        else
        {
            if (sysnDataEvent != null)
                sysnDataEvent(null, false, null);
        }
    }


    /// <summary>
    /// Android maps to Android; every other platform, the editor included, maps to IOS.
    /// </summary>
    private SyncType GetDeviceSysnType()
    {
        return Application.platform == RuntimePlatform.Android ? SyncType.Android : SyncType.IOS;
    }

    #region Request API Services

    private void LoadRemoteData (SyncType type, SysnDataResult sysnDataResult, float waitRequestTimeout)
    {
        // The Facebook ID is whatever was stored last; it stays null until a login or SendSyncData
        // supplies one.
        string id = type == SyncType.FacebookId ? GetFacebookId() : GetDeviceId();

        RequestMananger.Instance.SyncLoadGame.Load(type, id, sysnDataResult);
    }

    private void SendData(SyncData data, SyncType type, Action<bool> callback)
    {
        string id = type == SyncType.FacebookId ? GetFacebookId() : GetDeviceId();
        // The preferences travel as a JSON string inside SavedData. JsonUtility writes it here,
        // and SyncLoadGameBehaviour reads it back with JsonFx.
        string json = JsonUtility.ToJson(data);

        var data2 = new SavedData();
        data2.id = id;
        data2.data = json;
        BraroTo.Data.DeviceType deviceType = (BraroTo.Data.DeviceType) type;

        RequestMananger.Instance.SyncSaveGame.SavedData(deviceType, data2, callback);
    }

    #endregion

    #region Conditions And Permission To Sync Data
    /// <summary>
    /// Returns true for every type, so uploads are never held back on timing; the times
    /// SetLastSyncTime writes are not read here.
    /// </summary>
    private bool IsSendDurationPassed(SyncType type)
    {
        return true;
    }

    private void SetLastSyncTime(SyncType type)
    {
        DataTimeUtils.SetDate(GetLastSyncPrefKey(type), System.DateTime.UtcNow);  
    }

    private string GetLastSyncPrefKey(SyncType type)
    {
        // For example, SyncType.Android gives "lastSyncTimeAndroid".
        return "lastSyncTime" + type.ToString();
    }

    public static string GetDeviceId()
    {
        // Keys the device-type uploads and fetches, and tells devices apart in
        // IsExitOtherDeviceData.
        return SystemInfo.deviceUniqueIdentifier;
    }

    private string GetFacebookId()
    {
        return facebookId;
    }

    public bool IsFirstOpen
    {
        get
        {
            // A missing key counts as first open because the default is 1.
            if (PlayerPrefs.GetInt("firstOpen", 1) == 1)
            {
                return true;
            }
            else
                return false;
        }
    }
    private void MarkPassFirstOpen()
    {
        PlayerPrefs.SetInt("firstOpen", 0);
    }

    public bool IsFirstFBLogin
    {
        get
        {
            if (PlayerPrefs.GetInt("firstFBLogin", 1) == 1)
            {
                return true;
            }
            else
                return false;
        }
    }
    private void MarkFirstFBLoginSuccess()
    {
        PlayerPrefs.SetInt("firstFBLogin", 0);
    }

    /// <summary>
    /// Set when the Facebook copy was adopted or came from this device; it gates the Facebook
    /// upload in SendSyncData.
    /// </summary>
    public bool IsSyncedFromFBSuccess
    {
        get
        {
            return PlayerPrefs.GetInt("syscedFB", 0) == 1;
        }
    }
    public void MarkSyncedFBSuccess()
    {
        PlayerPrefs.SetInt("syscedFB", 1);
    }


    public bool IsDidSyncFromFB
    {
        get
        {
            return PlayerPrefs.GetInt("didSyscFB", 0) == 1;
        }
    }
    private void MarkDidSyncFromFirebaseFinish()
    {
        PlayerPrefs.SetInt("didSyscFB", 1);
    }

    /// <summary>
    /// Gates the device upload in SendSyncData; ForceResetSyncState clears it again.
    /// </summary>
    private bool IsDataSyncOnReinstallSuccess
    {
        get
        {
            return PlayerPrefs.GetInt("sysnSuccess", 0) == 1;
        }
    }

    private void MarkSysnedOnNewOrReInstallSuccess()
    {
        PlayerPrefs.SetInt("sysnSuccess", 1);
    }
    private void ForceResetSyncState()
    {
        PlayerPrefs.SetInt("sysnSuccess", 0);
    }

    public static bool IsNetworkAvailable
    {
        get
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
    #endregion
}

public class SyncIDData
{
    public string id;
    public int prioty;
    public bool isActive;
    public static SyncIDData Create(string id, int prioty, bool isActice)
    {
        return new SyncIDData()
        {
            id = id,
            prioty = prioty,
            isActive = isActice
        };
    }
}
