/*
 * Coordinates cloud saving of game progress, keyed by either the device id or a logged-in social
 * account id. Init adds the save, load and link components, creates the sign-in tasks, and resumes
 * any account link that failed before. GetNextPriotyId picks which id to sync and sets deviceType
 * as it does so, so each save call reads that id first. CheckSyncVersion compares the chosen id
 * with the last synced one and either forces a fresh save or does a normal one. Server replies
 * write received data into PlayerPrefs and show a dialog whose confirmation quits the application.
 */
using System;
using System.Collections;
using Localization;
using ABIPlugins;
using UnityEngine;
using JsonFx.Json;
using BraroTo.Data;
using DeviceType = BraroTo.Data.DeviceType;

public class SyncGameManager : Singleton<SyncGameManager>
{
    public SaveDataTask saveDataTask;

    public SaveBatchDataTask saveBatchDataTask;

    public LoadDataTask loadDataTask;

    public LinkDeviceToSocialBehaviour validateAccount;

    public GoogleSinginTask google;

    public FacebookSinginTask facebook;

    public GameCenterSinginTask gameCenter;

    private DeviceType deviceType;

    private bool isInit;

    private bool isCheckingMissLink;

    private void Awake()
    {
        // The isInit guard keeps this setup to a single run, even though CheckSyncVersion calls
        // Init too.
        Init();
    }

    private void Init()
    {
        if (!isInit)
        {
            isInit = true;
            // The save, load and link tasks are components on this GameObject; the three sign-in
            // tasks are plain objects.
            saveDataTask = base.gameObject.AddComponent<SaveDataTask>();
            saveBatchDataTask = base.gameObject.AddComponent<SaveBatchDataTask>();
            loadDataTask = base.gameObject.AddComponent<LoadDataTask>();
            validateAccount = base.gameObject.AddComponent<LinkDeviceToSocialBehaviour>();
            google = new GoogleSinginTask();
            facebook = new FacebookSinginTask();
            gameCenter = new GameCenterSinginTask();
            // Has to come after the sign-in tasks exist, because it calls GetLoggedInAccount,
            // which dereferences all three.
            CheckToContinueSavingMissLinkIDError();
        }
    }

    public void SyncOnReinstall()
    {
        if (!SyncUtils.IsNetworkAvailable)
        {
            return;
        }
        // The default of 1 means a fresh install, or prefs wiped by CreateNewGame, triggers this
        // once; the flag is cleared before the check so later calls skip it.
        if (PlayerPrefs.GetInt("reinstall", 1) == 1)
        {
            PlayerPrefs.SetInt("reinstall", 0);
            Singleton<SyncGameManager>.Instance.CheckSyncVersion();
        }
    }

    public void ForceLogOutCurrentAccount()
    {
        // AccountType.None matches no case, so nothing happens; Facebook logout goes through the
        // FBManager singleton and not through the facebook task.
        switch (GetLoggedInAccount())
        {
        case AccountType.Facebook:
            SingletonGame<FBManager>.Instance.Logout();
            break;
        case AccountType.Google:
            google.Logout(true);
            break;
        case AccountType.GameCenter:
            gameCenter.Logout(true);
            break;
        }
    }

    public void CreateNewGame(Action callback)
    {
        // The device id and its version are read before PlayerPrefs.DeleteAll wipes them, then
        // written back with the version raised by one, e.g. 3 becomes 4.
        string deviceId = SyncUtils.GetDeviceId();
        int versionByID = SyncUtils.GetVersionByID(deviceId);
        switch (GetLoggedInAccount())
        {
        case AccountType.Facebook:
            facebook.Logout(false);
            break;
        case AccountType.Google:
            google.Logout(false);
            break;
        case AccountType.GameCenter:
            gameCenter.Logout(false);
            break;
        }
        PlayerPrefs.DeleteAll();
        SyncUtils.SetLastSyncID(deviceId);
        SyncUtils.SaveVersionByID(deviceId, versionByID + 1);
        // Runs after the wipe; a null callback throws here.
        callback.Invoke();
    }

    public void SaveData()
    {
        // Offline calls are dropped; nothing here schedules a retry.
        if (SyncUtils.IsNetworkAvailable)
        {
            string nextPriotyId = GetNextPriotyId();
            saveDataTask.SaveData(nextPriotyId, deviceType, OnSaveCompleted);
        }
    }

    public void SaveBatchData()
    {
        // Called first so that deviceType matches the id passed on.
        string nextPriotyId = GetNextPriotyId();
        // IsSendDurationPassed also stamps the current time when it returns true, so batch saves
        // go out at most once per configured duration for each id.
        if (SyncUtils.IsSendDurationPassed(nextPriotyId, TSingleton<GameContext>.Instance.syncGameProgessDuration))
        {
            saveBatchDataTask.SaveData(nextPriotyId, deviceType);
        }
    }

    public AccountType GetLoggedInAccount()
    {
        // Priority is Facebook, then Google, then Game Center; the first one logged in wins.
        if (facebook.IsLoggedIn())
        {
            return facebook.accountType;
        }
        if (google.IsLoggedIn())
        {
            return google.accountType;
        }
        if (gameCenter.IsLoggedIn())
        {
            return gameCenter.accountType;
        }
        return AccountType.None;
    }

    private void OnLoadDataComplete(bool success, string data, int version, string id)
    {
        if (success)
        {
            // A successful reply with no data stores the id as the prevent id, which makes
            // GetNextPriotyId fall back to the device id, and shows an information dialog. A reply
            // with data but version −1 changes nothing.
            if (string.IsNullOrEmpty(data))
            {
                SyncUtils.PreventId(id);
                string localizedValue = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_msg_cant_sync_other_device");
                SingletonPopup<DialogConfirm>.Instance.Show(localizedValue, null, delegate
                {
                }, string.Empty);
            }
            else if (version != -1)
            {
                // Records the id, writes the server data into PlayerPrefs and stores its version
                // before the restart prompt.
                SyncUtils.SetLastSyncID(id);
                SyncData syncData = JsonReader.Deserialize<SyncData>(data);
                SyncDataUtil.SetAllPlayerPrefData(syncData);
                SyncUtils.SaveVersionByID(id, version);
                StartCoroutine(ShowPopupRestart());
            }
        }
    }

    private void ForceRevertOrSyncFirstTime()
    {
        if (SyncUtils.IsNetworkAvailable)
        {
            // The flag lives in PlayerPrefs, so a pending force-revert survives a restart until
            // OnSaveCompleted clears it.
            SyncUtils.SetForceRevertingState(isForceReverting: true);
            SaveData();
        }
    }

    private string GetNextPriotyId()
    {
        // A stored prevent id overrides any logged-in account and sends the device id instead.
        if (SyncUtils.HasPreventID())
        {
            SetDiviceTypeByPlatfom();
            return SyncUtils.GetDeviceId();
        }
        if (facebook != null && facebook.IsLoggedIn())
        {
            deviceType = DeviceType.FACEBOOK;
            return facebook.GetId();
        }
        if (google != null && google.IsLoggedIn())
        {
            // Google and Game Center both send DeviceType.WINDOW, matching
            // SyncUtils.GetDeviceTypeByAccountType.
            deviceType = DeviceType.WINDOW;
            return google.GetId();
        }
        if (gameCenter != null && gameCenter.IsLoggedIn())
        {
            deviceType = DeviceType.WINDOW;
            return gameCenter.GetId();
        }
        SetDiviceTypeByPlatfom();
        return SyncUtils.GetDeviceId();
    }

    private void SetDiviceTypeByPlatfom()
    {
        // Always ANDROID, whatever the platform.
        deviceType = DeviceType.ANDROID;
    }

    private void OnSaveCompleted(bool success, bool accepted, string data, int newVersion, bool firstReinstall)
    {
        if (success)
        {
            // Server data with a valid version always overwrites local PlayerPrefs. Nothing more
            // happens when the save was accepted; otherwise a pending force-revert is cleared and
            // leads to the restart prompt, and any other case gets the reinstall or update
            // message.
            if (!string.IsNullOrEmpty(data) && newVersion != -1)
            {
                SyncData syncData = JsonReader.Deserialize<SyncData>(data);
                SyncDataUtil.SetAllPlayerPrefData(syncData);
                if (!accepted)
                {
                    if (SyncUtils.IsForceReverting())
                    {
                        SyncUtils.SetForceRevertingState(isForceReverting: false);
                        StartCoroutine(ShowPopupRestart());
                        return;
                    }
                    string msg = string.Empty;
                    if (firstReinstall)
                    {
                        msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_msg_sync_device_success");
                    }
                    else
                    {
                        msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_restart_game_update");
                    }
                    StartCoroutine(ShowRestoreInform(msg));
                }
            }
            else if (SyncUtils.IsForceReverting() && newVersion != -1)
            {
                SyncUtils.SetForceRevertingState(isForceReverting: false);
            }
        }
    }

    private IEnumerator ShowPopupRestart()
    {
        // Polls once a second while SequenceHidePopup returns true, so the dialog appears only
        // after that returns false.
        while (PopupManager.Instance.SequenceHidePopup())
        {
            yield return new WaitForSeconds(1f);
        }
        string nextPriotyId = GetNextPriotyId();
        string msg = string.Empty;
        // The chosen id differs from the device id only when an account is logged in and no
        // prevent id is stored; that case uses the account-success message, and the others use the
        // logout message.
        if (!nextPriotyId.Equals(SyncUtils.GetDeviceId()))
        {
            AccountType loggedInAccount = GetLoggedInAccount();
            msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_msg_sync_account_x_success", GAMESTATE.name, null);
        }
        else
        {
            msg = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_msg_logout_success");
        }
        SingletonPopup<DialogConfirm>.Instance.Show(msg, null, delegate
        {
            // Confirming the dialog quits the application.
            Application.Quit();
        }, string.Empty);
    }

    private IEnumerator ShowRestoreInform(string msg)
    {
        // Same wait as ShowPopupRestart, polling every 0.2 seconds.
        while (PopupManager.Instance.SequenceHidePopup())
        {
            yield return new WaitForSeconds(0.2f);
        }
        SingletonPopup<DialogConfirm>.Instance.Show(msg, null, delegate
        {
            Application.Quit();
        }, string.Empty);
    }

    public void CheckSyncVersion()
    {
        Init();
        string lastSyncID = SyncUtils.GetLastSyncID();
        string nextPriotyId = GetNextPriotyId();
        string deviceId = SyncUtils.GetDeviceId();
        // First branch: the synced id changed to the device id (e.g. after logging out of an
        // account) or a force-revert is pending. Second: it changed to an account id. Both reset
        // the chosen id's version to 0 and force a save. If nothing changed, which includes a
        // fresh install where GetLastSyncID defaults to the device id, this is a normal save.
        if ((!lastSyncID.Equals(nextPriotyId) && nextPriotyId.Equals(deviceId)) || SyncUtils.IsForceReverting())
        {
            SyncUtils.ResetVersionByID(nextPriotyId);
            ForceRevertOrSyncFirstTime();
        }
        else if (!lastSyncID.Equals(nextPriotyId) && !nextPriotyId.Equals(deviceId))
        {
            SyncUtils.ResetVersionByID(nextPriotyId);
            ForceRevertOrSyncFirstTime();
        }
        else
        {
            SaveData();
        }
    }

    private void CheckToContinueSavingMissLinkIDError()
    {
        AccountType loggedInAccount = GetLoggedInAccount();
        // Retries a link that failed earlier, but only while some account is still logged in.
        if (SyncUtils.HasMissLinkID() && loggedInAccount != AccountType.None)
        {
            OnLoginEvent(loggedInAccount, SyncUtils.GetMissLinkID());
            // Set after the call, so OnLoginEvent here goes through; the flag then blocks other
            // login events until the link callback clears it.
            isCheckingMissLink = true;
        }
    }

    public void OnLoginEvent(AccountType accountType, string id)
    {
        // Ignored while a retried link is pending.
        if (!isCheckingMissLink)
        {
            string preventId = SyncUtils.GetPreventId();
            // A login with the prevent id, or with the id already validated, does not link again.
            if (!string.IsNullOrEmpty(preventId) && preventId.Equals(id))
            {
                return;
            }
            string linkValidateId = SyncUtils.GetLinkValidateId();
            if (linkValidateId.Equals(id))
            {
                return;
            }
            // One slot per account type, in the order Facebook, Google, Game Center; the other
            // slots stay null.
            string[] idListByAccountType = SyncUtils.GetIdListByAccountType(accountType, id);
            validateAccount.LinkDevice(SyncUtils.GetDeviceId(), accountType, idListByAccountType[0], idListByAccountType[1], idListByAccountType[2], delegate(int status, string linkedId)
            {
                isCheckingMissLink = false;
                // Status 1: the link succeeded, so the prevent id and failed link are cleared and
                // this id is recorded. Its version is reset when a higher-priority account is the
                // chosen id, and the sync check then runs.
                if (status == 1)
                {
                    SyncUtils.DeletePreventID();
                    SyncUtils.SaveLinkValidateId(id);
                    SyncUtils.DeleteMissLinkID();
                    string nextPriotyId = GetNextPriotyId();
                    if (!nextPriotyId.Equals(id))
                    {
                        SyncUtils.ResetVersionByID(id);
                    }
                    CheckSyncVersion();
                }
                else if (status == 2)
                {
                    SyncUtils.SaveLinkValidateId(id);
                    SyncUtils.DeleteMissLinkID();
                    SyncUtils.ResetVersionByID(id);
                    loadDataTask.LoadData(id, SyncUtils.GetDeviceTypeByAccountType(accountType), OnLoadDataComplete);
                }
                else
                {
                    // Any other status stores the id as a failed link, so that Init retries it on
                    // the next start, and shows a server-error dialog.
                    SyncUtils.MissLinkID(id);
                    string localizedValue = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_msg_server_error");
                    SingletonPopup<DialogConfirm>.Instance.Show(localizedValue, null, delegate
                    {
                    }, string.Empty);
                }
            });
        }
    }
}
