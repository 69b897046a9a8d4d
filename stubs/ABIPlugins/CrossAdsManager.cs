// Stand-in for the maker's plug-in kit ABIPlugins: CrossAdsManager, the cross-promotion service. It shows no ads, and its
// Config (sent by the kit's server, which is not here) stays unset, so callers keep their own defaults.
using UnityEngine;

namespace ABIPlugins
{
    public class CrossAdsManager : Singleton<CrossAdsManager>
    {
        public class CrossAdsConfig
        {
            public float[] combatPowerPvPRanges;
            public int bonusShipLimitMax;
            public bool offCountSaveMe;
        }

        public CrossAdsConfig Config { get; private set; }

        public void ShowFloatAds() { Debug.Log("CrossAds: no float ad to show"); }

        public void HideFloatAds() { }
    }
}
