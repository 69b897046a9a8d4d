/*
 * Keeps a rewarded-video button's interactable state in step with ad availability while the object
 * is enabled, and reports button analytics. On enable it logs whether a video is ready and starts
 * a coroutine that re-reads AdmobManager every 0.1 seconds; a click reports a watch event for
 * videoPlace. DisableAutoCheck turns the button off and stops polling, but a later OnEnable starts
 * polling again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VideoStateAutoCheck : MonoBehaviour
{
    public VideoPlace videoPlace;
    private Coroutine mIRefreshButtonState;
    private Button button;

    private void Awake()
    {
        // The Button must be on the same GameObject; without one, clicks are not wired and each
        // polling tick logs an error.
        button = GetComponent<Button>();

        if (button != null)
        {
            button.onClick.AddListener(() => { OnWatchVideo(); });
        }
    }

    public void DisableAutoCheck()
    {
        button.interactable = false;

        if (mIRefreshButtonState != null)
            StopCoroutine(mIRefreshButtonState);
    }

    private void OnEnable()
    {
        Singleton<AnalysticManager>.Instance.ShowVideoButton(videoPlace, TSingleton<AdmobManager>.Instance.IsRewardVideoAvailable ? "Enable" : "Disable");

        mIRefreshButtonState = StartCoroutine(IRefreshButtonState());
    }

    private void OnDisable()
    {
        if (mIRefreshButtonState != null)
            StopCoroutine(mIRefreshButtonState);
    }

    private IEnumerator IRefreshButtonState()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (button != null)
                button.interactable = TSingleton<AdmobManager>.Instance.IsRewardVideoAvailable;
            else
                Debug.LogError("Not found Button components");
        }
    }

    private void OnWatchVideo()
    {
        Singleton<AnalysticManager>.Instance.WatchVideo(videoPlace);
    }
}
