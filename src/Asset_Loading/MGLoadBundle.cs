/*
 * Downloads remote asset bundles named "pack0", "pack1" and so on, keeps the loaded bundles and
 * the prefabs taken from them, and reports progress through a popup and progress bar. Static entry
 * points map a level or boss index to a bundle name and pass it to ShowPopUpQuestion.
 * OnClickDownloadAll starts a LoadBundle coroutine for every bundle, then polls the shared
 * _bundlesDownloaded status map until all succeed or one fails. LoadBundle waits for the manifest,
 * skips bundles that are busy or done, and records status 1 while transferring, 0 on error and 2
 * on success. GetPrefab checks the prefab cache, then the bundle cache, then loads the bundle.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Newtonsoft.Json;
using JsonFx.Json;

/// <summary>
/// MGLoadBundle: provided download, load and process Unity asset bundles
/// </summary>
public class MGLoadBundle : MonoBehaviour {

    // Checking internet connection
    public GameObject objNoConnection;
    public GameObject objConnected;

    /// <summary>
    /// Filled in Awake with one name per entry of bundleStartBoss ("pack0", "pack1", ...); this is
    /// the set that download-all fetches.
    /// </summary>
    private string[] bundleNames;

    // check bundle time out
    public GameObject objTimedOut;
    public Text txtFileName;
    public Text txtDownload;
    public Text txtQuestion;
    public GameObject popUpQuestion;

    // progress bar
    public GameObject popUpProg;
    public MGProgressBar progBar;

    // accessible singleton
    public static MGLoadBundle instance;
    // public variable for downloaded asset bundle manifest
    public static AssetBundleManifest manifest;

    public GameObject loadedAsset;

    // URL where asset bundle is stored
    private string urlPrefix;
    public int isManifestLoaded = 0; // 0 = not loaded, 1 = isLoading, 2 = loaded
    private float totalFilesSize = 0;

    /// <summary>
    /// Sizes in MB, shown in the popup text only when a single bundle downloads; a bundle missing
    /// from this map leaves the text unchanged.
    /// </summary>
    Dictionary<string, float> fileSizes = new Dictionary<string, float>() {
        { "pack0", 6.19f },
        { "pack1", 7.43f },
    };

    /// <summary>
    /// Called by _DownloadAll with true on overall success or false on failure; skipped when null.
    /// </summary>
    Action<bool> callbackOnLoadedAll;

    /// <summary>
    /// For each bundle name, the versions that Unity's Caching reports as stored on disk; refreshed
    /// in Awake and after every successful download, and read by IsBundleCached.
    /// </summary>
    public Dictionary<string, List<Hash128>> cachedVersions = new Dictionary<string, List<Hash128>>();

    /// <summary>
    /// if this value == TRUE, it downloads and loads Android assets; and vice versa.
    /// </summary>
    public bool isAndroid = true;

    /// <summary>
    /// <bundle name, AssetBundle>
    /// </summary>
    private Dictionary<string, AssetBundle> cacheBundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// <prefab name, GameObject>
    /// </summary>
    private Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

    /// <summary>
    /// The value 1 also changes LoadBundle's behaviour: progress goes into _allDownloadProgress
    /// instead of the shared bar, and the per-bundle error popup and size label are suppressed.
    /// </summary>
    [HideInInspector]
    public int isDownloadedAll = 0; // 0 or not downloaded, 1 = D/Ting, 2 = D/Loaded
    /// <summary>
    /// downloadAllTimeOut is in seconds and is compared against Time.time minus
    /// downloadAllStartTime.
    /// </summary>
    private float downloadAllStartTime, downloadAllTimeOut = 300;

    /// <summary>
    /// Last downloadProgress (0 to 1) reported by each bundle during download-all; _DownloadAll
    /// averages these values for the bar.
    /// </summary>
    private Dictionary<string, float> _allDownloadProgress = new Dictionary<string, float>();
    /// <summary>
    /// bundleId:0 = failed, 1 = busy, 2 = success
    /// </summary>
    private Dictionary<string, int> _bundlesDownloaded = new Dictionary<string, int>();

    // Awake is called when the script instance is being loaded
    void Awake() {
        MGLoadBundle.instance = this;

        // Keeps the singleton, its caches and its running coroutines alive across scene loads.
        DontDestroyOnLoad(this.gameObject);

        // The bundle count comes from bundleStartBoss, so two start entries give "pack0" and
        // "pack1".
        this.bundleNames = new string[MGLoadBundle.bundleStartBoss.Length];
        for(int i = 0; i < this.bundleNames.Length; ++i) {
            this.bundleNames[i] = "pack" + i;
            this.UpdateCachedVersions(this.bundleNames[i]);
        }

        // Firebase Storage object path with URL-encoded slashes (%2F) and a platform folder;
        // LoadBundle appends the bundle name and "?alt=media".
        this.urlPrefix = "https://firebasestorage.googleapis.com/v0/b/YOUR_FIREBASE_PROJECT.appspot.com/o/AssetBundle%2F" + (this.isAndroid ? "Android" : "IOS") + "%2F";

    }

    /// <summary>
    /// Creates the list on first use so Caching.GetCachedVersions has a list to fill.
    /// </summary>
    void UpdateCachedVersions(string bundleId) {
        if (!this.cachedVersions.ContainsKey(bundleId)) {
            this.cachedVersions[bundleId] = new List<Hash128>();
        }
        Caching.GetCachedVersions(bundleId, this.cachedVersions[bundleId]);
    }

    /// <summary>
    /// True only when at least one cached version was recorded for the name.
    /// </summary>
    bool IsBundleCached(string bundleId) {
        return (this.cachedVersions.ContainsKey(bundleId) && this.cachedVersions[bundleId].Count > 0);
    }

    // Start is called just before any of the Update methods is called the first time
    void Start() {
        StartCoroutine(LoadManifest());
    }

    IEnumerator LoadManifest() {
        yield break;
    }

    /// <summary>
    /// Passes isLocal as false to _GetPrefab, so a prefab that is not already cached comes from a
    /// remote load; the callback gets the prefab or null.
    /// </summary>
    public void GetPrefab(string bundleId, string prefabId, Action<GameObject> callback, bool isLocal) {
        StartCoroutine(_GetPrefab(bundleId, prefabId, callback, false));
    }

    /// <summary>
    /// First level covered by each bundle, in ascending order; index i means "pack" + i.
    /// </summary>
    public static int[] bundleStartLevel = new int[] {
        81, 121
    };
    public static int[] bundleStartBoss = new int[] {
        20, 30
    };
    /// <summary>
    /// Returns false when there is no instance or the level is below the first start; otherwise
    /// returns ShowPopUpQuestion's result. For example, level 100 maps to index 0, which gives
    /// "pack0".
    /// </summary>
    public static bool DownloadByLevel(int levelIndex, Action<bool> callback = null) {
        if(MGLoadBundle.instance == null) {
            return false;
        }
        int index = GetBundleIndexByLevel(levelIndex);
        if(index > -1) {
            return MGLoadBundle.instance.ShowPopUpQuestion(callback, "pack" + index);
        }
        return false;
    }

    /// <summary>
    /// For example, boss 25 gives "pack0" and boss 35 gives "pack1"; boss 10 gives -1, so the
    /// method returns false.
    /// </summary>
    public static bool DownloadByBoss(int bossIndex, Action<bool> callback = null) {
        if (MGLoadBundle.instance == null) {
            return false;
        }
        int index = GetBundleIndexByBoss(bossIndex);
        if (index > -1) {
            return MGLoadBundle.instance.ShowPopUpQuestion(callback, "pack" + index);
        }
        return false;
    }

    /// <summary>
    /// This will download ALL asset bundles, i.e. all levels
    /// </summary>
    public static bool DownloadAll(Action<bool> callback = null) {
        if (MGLoadBundle.instance == null) {
            return false;
        }
        return MGLoadBundle.instance.ShowPopUpQuestion(callback);
    }

    public bool ShowPopUpQuestion(Action<bool> callback = null, string bundleId = null) {
        return false;
    }

    /// <summary>
    /// Called when user clicks DOWNLOAD button on pop up
    /// </summary>
    public void OnClickDownloadAll() {
        // Any nonzero state (running or finished) ignores further clicks. The flag is set before
        // the coroutine starts, so a double click cannot start two runs.
        if (this.isDownloadedAll > 0) {
            return;
        } else {
            this.isDownloadedAll = 1;
            txtDownload.text = "DOWNLOADING...";
            StartCoroutine(_DownloadAll());
        }
    }

    IEnumerator _DownloadAll() {
        // Stores the start time for CheckTimedOutAll and clears old progress values so an earlier
        // run doesn't skew the average.
        this.downloadAllStartTime = Time.time;
        this._allDownloadProgress = new Dictionary<string, float>();
        this.objTimedOut.SetActive(false);

        // start downloading all bundle files
        foreach (string bundleId in this.bundleNames) {
            // All bundles start in parallel; LoadBundle leaves the status of busy or finished
            // bundles unchanged.
            StartCoroutine(this.LoadBundle(bundleId));
        }

        // do check loading for all files
        int doneAll = 1;
        while (doneAll == 1) {
            doneAll = 2; // initial check, if all downloaded, then doneAll == 2 by default
            foreach (string bundleId in this.bundleNames) {
                if (!this._bundlesDownloaded.ContainsKey(bundleId)) {
                    doneAll = 1; // not started yet
                }
            }
            foreach (KeyValuePair<string, int> kv in this._bundlesDownloaded) {
                if (kv.Value == 1) {
                    doneAll = 1; // has unloaded file
                } else if (kv.Value == 0) {
                    doneAll = 0; // has failed
                    Debug.LogError("DOWNLOAD ALL ERROR: Failed bundle " + kv.Key);
                    break;
                }
            }
            if (doneAll == 1) {
                // update progress bar
                if (this._allDownloadProgress.Count > 0) {
                    float value = 0;
                    foreach (KeyValuePair<string, float> kv in this._allDownloadProgress) {
                        value += kv.Value;
                    }
                    progBar.progress = value / this._allDownloadProgress.Count;
                }
                // Waits one frame between polls.
                yield return new WaitForEndOfFrame();
            }
        }
        // The popup closes on both success and failure.
        popUpQuestion.SetActive(false);

        if (doneAll == 2) {
            Debug.Log("DOWNLOAD ALL: Finished successfully");
            this.isDownloadedAll = 2;
            if (this.callbackOnLoadedAll != null) {
                this.callbackOnLoadedAll(true);
            }
        } else {
            Debug.LogError("DOWNLOAD ALL ERROR: One or more bundles failed to download");
            if (this.callbackOnLoadedAll != null) {
                this.callbackOnLoadedAll(false);
            }
            // Resetting to 0 lets the download button start a new run.
            this.isDownloadedAll = 0;
            // show no internet popup
            if (ABIPlugins.SingletonPopup<DialogConfirm>.Instance != null) {
                ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                        Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet)
                    , null, null, string.Empty
                );
            }
        }
    }

    /// <summary>
    /// Only hides the popup and restores the label; downloads already running keep going.
    /// </summary>
    public void OnClickCancel() {
        if (!popUpQuestion.activeSelf) {
            return;
        }
        popUpQuestion.SetActive(false);
        txtDownload.text = "DOWNLOAD";
    }

    /// <summary>
    /// If the bundle is already busy or done, LoadBundle immediately reports Busy or Success to the
    /// callback.
    /// </summary>
    public void OnClickDownloadBundle(string bundleId, Action<DownloadStatus> callback = null) {
        StartCoroutine(this.LoadBundle(bundleId, false, callback));
    }

    /// <summary>
    /// Returns true once more than downloadAllTimeOut seconds have passed since the start. For
    /// example, a start at 10 s with a 300 s limit returns true after 310 s. It also resets the
    /// state and shows objTimedOut.
    /// </summary>
    bool CheckTimedOutAll() {
        if (Time.time - this.downloadAllStartTime > this.downloadAllTimeOut) {
            this.isDownloadedAll = 0;
            this.objTimedOut.SetActive(true);
            this.txtDownload.text = "DOWNLOAD";
            return true;
        }
        return false;
    }

    IEnumerator _GetPrefab(string bundleId, string prefabId, Action<GameObject> callback, bool isLocal) {
        // The "||" separator keeps two prefabs with the same name in different bundles apart.
        string key = bundleId + "||" + prefabId;
        if (this.cache.ContainsKey(key)) {
            this.loadedAsset = this.cache[key];
            callback(this.loadedAsset);
        } else {
            this.loadedAsset = null;
            // Reuses a bundle that is already loaded without going to the network.
            if (this.cacheBundles.ContainsKey(bundleId)) {
                this.loadedAsset = this.cacheBundles[bundleId].LoadAsset<GameObject>(prefabId);
            } else {
                AssetBundle bundle = null;
                if (isLocal) {
                    // Local bundles load synchronously from StreamingAssets.
                    bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundleId));
                    if (bundle == null) {
                        Debug.LogError("Failed to load Local AssetBundle! " + bundleId);
                    }
                } else {
                    // LoadBundle's last yield is the AssetBundle on success and null on failure.
                    // It is also null when another download of the same bundle is still busy, so
                    // this call then gets no prefab.
                    CoroutineWithData cd = new CoroutineWithData(this, this.LoadBundle(bundleId));
                    yield return cd.coroutine;
                    bundle = (AssetBundle)cd.result;
                    if (bundle == null) {
                        Debug.LogError("Failed to load Remote AssetBundle! " + bundleId);
                    }
                }
                if (bundle != null) {
                    this.loadedAsset = bundle.LoadAsset<GameObject>(prefabId);
                }
            }
            // Only non-null results are cached, so a failed lookup is attempted again on the next
            // call.
            if (this.loadedAsset != null) {
                this.cache[key] = this.loadedAsset;
            }
            // The callback runs in every case, possibly with null.
            callback(this.loadedAsset);
        }
    }

    /// <summary>
    /// The values match the codes in _bundlesDownloaded: 0, 1 and 2.
    /// </summary>
    public enum DownloadStatus {
        Failed, Busy, Success
    }

    IEnumerator LoadBundle(string bundleId, bool isManifest = false, Action<DownloadStatus> callback = null) {
        // Waits frame by frame for the manifest, because non-manifest requests take their version
        // hash from it. Manifest requests skip the wait.
        while (!isManifest && MGLoadBundle.manifest == null && this.isManifestLoaded != 2) {
            StartCoroutine(this.LoadManifest());
            yield return new WaitForEndOfFrame();
        }

        // Status 1 or 2 ends the call with Busy or Success. Status 0 or no entry falls through and
        // downloads again.
        if (this._bundlesDownloaded.ContainsKey(bundleId)) {
            if (this._bundlesDownloaded[bundleId] != 0) {
                if (callback != null) {
                    callback(this._bundlesDownloaded[bundleId] == 2 ? DownloadStatus.Success : DownloadStatus.Busy);
                }
                yield return null;
                yield break;
            }
        }
        Debug.Log("_LOADBUNDLE: " + bundleId + ", " + isManifest);
        string url = this.urlPrefix + bundleId + "?alt=media";
        // The hash overload with CRC 0 lets Unity serve that version from its cache and download
        // only when it is missing. The manifest itself is requested without versioning.
        using (UnityWebRequest uwr = isManifest ? UnityWebRequest.GetAssetBundle(url) : UnityWebRequest.GetAssetBundle(url, manifest.GetAssetBundleHash(bundleId), 0)) {
            if (!isManifest && !this.popUpQuestion.gameObject.activeSelf) {
                this.popUpQuestion.SetActive(true);
            }
            // Marked busy before the request is sent, so parallel callers see Busy.
            this._bundlesDownloaded[bundleId] = 1;
            if (this.isDownloadedAll != 1 && fileSizes.ContainsKey(bundleId)) {
                this.txtQuestion.text = "Downloading new levels (" + fileSizes[bundleId] + " MB)";
            }
            uwr.SendWebRequest();

            if (this.popUpProg != null) {
                popUpProg.SetActive(true);
            }
            
            // During download-all, progress goes into the per-bundle map that _DownloadAll
            // averages; otherwise it drives the bar directly.
            while (!uwr.isDone) {
                if (this.isDownloadedAll != 1) {
                    if (this.progBar != null) {
                        progBar.progress = uwr.downloadProgress;
                    }
                } else {
                    this._allDownloadProgress[bundleId] = uwr.downloadProgress;
                }
                yield return new WaitForEndOfFrame();
            }

            if (this.popUpProg != null) {
                popUpProg.SetActive(false);
            }

            if (uwr.isNetworkError || uwr.isHttpError) {
                // During download-all this popup is skipped, because _DownloadAll shows a single
                // one after the run.
                if (this.isDownloadedAll != 1) {
                    // show no internet popup
                    if (ABIPlugins.SingletonPopup<DialogConfirm>.Instance != null) {
                        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                                Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet)
                            , null, null, string.Empty
                        );
                    }
                }
                Debug.LogError("LOADBUNDLE ERROR: " + uwr.error);
                // Status 0 lets a later call try this bundle again.
                this._bundlesDownloaded[bundleId] = 0;
                if (callback != null) {
                    callback(DownloadStatus.Failed);
                }
                
                yield return null;
            } else {
                AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(uwr);
                this._bundlesDownloaded[bundleId] = 2;
                this.cacheBundles[bundleId] = bundle;

                // Refreshes the disk-cache versions so IsBundleCached sees the new download.
                this.UpdateCachedVersions(bundleId);

                if (callback != null) {
                    callback(DownloadStatus.Success);
                }

                // Yielding the bundle is how callers that wrap this coroutine receive it.
                yield return bundle;
            }
        }
    }

    void Update () {
        // Escape is also the Android back button; it cancels the popup.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            this.OnClickCancel();
        }
	}

    /// <summary>
    /// Replaces the instance caches and status maps, unloads every bundle together with the objects
    /// loaded from it, and wipes Unity's disk cache. The last two steps run even without an
    /// instance.
    /// </summary>
    public static void ClearCache() {
        Debug.Log("Clearing Asset Bundle cache...");
        if (MGLoadBundle.instance != null) {
            MGLoadBundle.instance.cache = new Dictionary<string, GameObject>();
            MGLoadBundle.instance.cacheBundles = new Dictionary<string, AssetBundle>();
            MGLoadBundle.instance.isDownloadedAll = 0;
            MGLoadBundle.instance._bundlesDownloaded = new Dictionary<string, int>();
            MGLoadBundle.instance._allDownloadProgress = new Dictionary<string, float>();
        }
        AssetBundle.UnloadAllAssetBundles(true);
        Caching.ClearCache();
    }

    /// <summary>
    /// Returns -1 below the first start. Otherwise it scans from the last start down and returns
    /// the highest bundle whose start is at or below the index. With starts 20 and 30: 29 gives 0,
    /// 30 gives 1, 5 gives -1. The table must be ascending.
    /// </summary>
    public static int GetBundleIndexByBoss(int bossIndex) {
        if(bossIndex >= bundleStartBoss[0]) {
            for(int i = bundleStartBoss.Length - 1; i >= 0; --i) {
                if(bundleStartBoss[i] <= bossIndex) {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// With starts 81 and 121: level 80 gives -1, 120 gives 0, and 121 or higher gives 1.
    /// </summary>
    public static int GetBundleIndexByLevel(int levelIndex) {
        if (levelIndex >= bundleStartLevel[0]) {
            for (int i = bundleStartLevel.Length - 1; i >= 0; --i) {
                if (bundleStartLevel[i] <= levelIndex) {
                    return i;
                }
            }
        }
        return -1;
    }
}
