/*
 * Persistent loading layer that survives scene changes. LoadScene sets ItemManager.PlayMode from
 * the target scene's name, shows the loading panel, starts an asynchronous single-mode load and
 * hides floating cross ads. Update hides the panel once that load is done, unless ShowLoading has
 * forced it on until HideLoading is called. A separate in-app purchase overlay is shown by
 * ShowProcessInapp and hidden by HideProcessInapp or after 30 seconds.
 */
using System.Collections;
using ABIPlugins;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaitScene : Singleton<WaitScene>
{
    private bool close;
    private Vector3 savePosition;
    private AsyncOperation checkLoad;
    private string nameSceneNext;
    public GameObject contentLoading;
    [Header("Load Inapp")]
    public GameObject objLoadInapp;
    private WaitForSeconds waitHideProgress;
    private bool isForceShowLoading;
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
        waitHideProgress = new WaitForSeconds(30);
    }
    public void ShowLoading()
    {
        isForceShowLoading = true;
        contentLoading.SetActive(true);
    }

    public void HideLoading()
    {
        isForceShowLoading = false;
        contentLoading.SetActive(false);
    }
    public void LoadScene(string nameScene)
    {
        // Scene names not listed here leave PlayMode unchanged.
        switch (nameScene)
        {
            case "LoadingEndLess": ItemManager.PlayMode = GamePlayMode.Endless; break;
            case "LoadingGameTournament": ItemManager.PlayMode = GamePlayMode.Tournament; break;
            case "LoadingEndLessMulti": ItemManager.PlayMode = GamePlayMode.PVP; break;
            case "LoadingEvent": ItemManager.PlayMode = GamePlayMode.Event; break;
            case "Loading": ItemManager.PlayMode = GamePlayMode.Campaign; break;
            case "LoadingBoss": ItemManager.PlayMode = GamePlayMode.BossCampaign; break;
        }

        contentLoading.SetActive(true);
        nameSceneNext = nameScene;
        Load();
        Singleton<CrossAdsManager>.Instance.HideFloatAds();
    }

    public void Load()
    {
        checkLoad = SceneManager.LoadSceneAsync(nameSceneNext, LoadSceneMode.Single);
    }

    public void ShowProcessInapp()
    {
        StartCoroutine(WaitHideProgress());
    }
    public void HideProcessInapp()
    {
        // Stops every coroutine on this component, which cancels any pending WaitHideProgress
        // timer.
        StopAllCoroutines();
        objLoadInapp.SetActive(false);
    }
    private IEnumerator WaitHideProgress()
    {
        objLoadInapp.SetActive(true);
        yield return waitHideProgress;
        objLoadInapp.SetActive(false);
    }
    private void Update()
    {
        if (isForceShowLoading)
        {
            return;
        }

        // After a finished load the panel is forced off every frame until a new load replaces
        // checkLoad.
        if (checkLoad != null && checkLoad.isDone)
        {
            contentLoading.SetActive(false);
        }
    }
}
