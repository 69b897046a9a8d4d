// Stand-in for the maker's AdmobManager (its ads service over Google AdMob): no ad is ever loaded, so none is ready;
// an interstitial request goes straight on to its after-the-ad callback, a rewarded video gives no reward.
using System;
using System.Collections;
using UnityEngine;

public class AdmobManager : TSingleton<AdmobManager>
{
    private AdShowHandler _handler;

    public AdShowHandler handler
    {
        get
        {
            if (_handler == null)
            {
                string config = TSingleton<FBRemoteConfigManager>.Instance.GetStringValue(RemoteConfigKey.show_ads_handler);
                _handler = new AdShowHandler(string.IsNullOrEmpty(config) ? FBRemoteConfigManager.DEFAUT_SHOW_ADS_HANDLER : config);
            }
            return _handler;
        }
    }

    public bool IsInterAvailable
    {
        get { return false; }
    }

    public bool IsRewardVideoAvailable
    {
        get { return false; }
    }

    public void ShowInterstitial(Action onClosed = null)
    {
        Debug.Log("[Ads] interstitial: no ad");
        if (onClosed != null)
        {
            onClosed();
        }
    }

    public void ShowVideo(IEnumerator onRewarded)
    {
        Debug.Log("[Ads] rewarded video: no ad");
    }
}
