/*
 * Data shapes for ad, game-info and ad-config responses. Each wrapper pairs a status flag with a
 * payload, and GameAd holds its game config plus two Texture2D fields for the loaded ad images.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class GameAdData {
    public bool status;
    public GameAd[] data;
}
public class GameInfoData
{
    public bool status;
    public GameAd data;
}

public class AdmobConfigData
{
    public bool status;
    public AdmobConfig data;
}

/// <summary>
/// Only AdmobConfig is marked Serializable, so only it can be shown and saved as a Unity serialized
/// field.
/// </summary>
[Serializable]
public class AdmobConfig
{
    public bool bannerShow;
    public bool interShow;
    public int showType;
    public int interNumberShow;
    public int interTimeShow;
    public string bannerId;
    public string interId;
}

public class GameConfig
{
    public int version;
    public bool forceUpdate;
    public string message;
    public string url;
}   

public class GameAd
{
    public string _id;
    public string gameName;
    public string smallImageUrl;
    public string bigImageUrl;
    public string icon;
    public string url;
    public string gPlus;
    public GameConfig gameConfig;

    public bool adStatus;
    public bool isMoregame;
    public bool status;
    public Texture2D textureAdSmall;
    public Texture2D textureAdFull;
}
