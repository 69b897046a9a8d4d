/*
 * Declares enums for choosing an ad mediation network, a banner size and a show mode.
 */
using UnityEngine;
using UnityEngine.UI;

public enum MediationType
{
    IRON_SOURCE,
    AVIDLY,
    ADMOB
}

public enum AdBannerSize
{
    Banner,
    MediumRectangle,
    IABBanner,
    Leaderboard,
    SmartBanner
}

public enum ShowType
{
    ShowNumber,
    ShowTimer
}
