/*
 * Finds the device's country and serves flag sprites and country names by country code. LoadData
 * builds a cache by matching sprites from the flags prefab against entries in the dataFlag JSON. A
 * coroutine then takes the code saved in PlayerPrefs or, when none is saved and the network is
 * reachable, asks a country lookup service and saves the answer. isReady turns true only when that
 * coroutine ends; until then the device fields keep the unknown values set in Awake.
 */
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DataFlag
{
    public string countryCode;
    public string countryName;
    public Sprite flag;
}
public class CodeInfo
{
    public string name;
    public string code;
}
/// <summary>
/// Target type for the lookup response; only the country field is read.
/// </summary>
public class CountryInfo {    
    public string country;
}
public class FlagManager : TSingleton<FlagManager> {
    
    Sprite[] sprites;
    DataFlag myInfo;
    /// <summary>
    /// Set at the end of GetCountryCode; once it is true, further LoadData calls return at once.
    /// </summary>
    bool isReady = false;
    string url = "https://ipinfo.io/json";
    Dictionary<string, DataFlag> cachedData = new Dictionary<string, DataFlag>();

    void Awake () {
        myInfo = new DataFlag();
        myInfo.countryCode = "unknown";
        myInfo.countryName = "unknown";
        myInfo.flag = null;
    }

    public void LoadData(string url = "")
    {
        if (isReady)
        {
            return;
        }
        // An empty or null argument keeps the default lookup address.
        if (string.IsNullOrEmpty(url) == false)
        {
            this.url = url;
        }
        LoadResourceData();
        StartCoroutine(GetCountryCode(this.url));
    }

    public bool GetIsReady()
    {
        return isReady;
    }

    /// <summary>
    /// get country code of this device
    /// </summary>
    public string GetMyContryCode()
    {
        return myInfo.countryCode;
    }

    public Sprite GetMyContryFlag()
    {
        return myInfo.flag;
    }

    public string GetMyContryName()
    {
        return myInfo.countryName;
    }
    /// <summary>
    /// get flag of country by country code
    /// </summary>
    public Sprite GetCountryFlag(string countryCode = "unknown")
    {
        // A code that is missing from the cache logs an error and returns null; a code that is
        // present returns its sprite.
        if (cachedData != null)
        {
            if (cachedData.ContainsKey(countryCode))
            {
                var rs = cachedData[countryCode];
                if(rs != null)
                {
                    return rs.flag;
                }
                return null;
            } else
            {
                Debug.LogError("countryCode does not exit = " + countryCode);
                return null;
            }
            
        }
        return null;
    }

    /// <summary>
    /// get name of country by country code
    /// </summary>
    public string GetCountryNane(string countryCode)
    {
        if (cachedData != null)
        {
            DataFlag rs;
            // Returns "unknown" for a missing code, so callers get a non-null name unless a cached
            // name is itself null.
            if (cachedData.TryGetValue(countryCode, out rs) && rs != null)
            {
                return rs.countryName;
            }
            return "unknown";
        }
        return "unknown";
    }
    void LoadResourceData()
    {
        LoadSpriteArray();
        TextAsset data = Resources.Load<TextAsset>("dataFlag");
        var rs = JsonReader.Deserialize<CodeInfo[]>(data.text);
        // Each sprite is paired with the first JSON entry whose code equals the sprite's name.
        // Sprites with no matching entry stay out of the cache, and two sprites with the same name
        // would make Add throw.
        for (int i = 0; i < sprites.Length; i++)
        {
            for (int j = 0; j < rs.Length; j++)
            {
                if (sprites[i].name.Equals(rs[j].code))
                {
                    DataFlag tmp = new DataFlag();
                    tmp.countryCode = rs[j].code;
                    tmp.countryName = rs[j].name;
                    tmp.flag = sprites[i];
                    cachedData.Add(tmp.countryCode, tmp);
                    break;
                }
            }
        }
    }

    void LoadSpriteArray()
    {
        // A copy of the flags prefab is instantiated only so its sprite array can be read.
        GameObject pb = Instantiate((GameObject)Resources.Load("flags"));
        Flags flag = pb.GetComponent<Flags>();
        sprites = flag.sprites;
    }

    IEnumerator GetCountryCode(string url)
    {
        string countryCode = GetSaveCountryCode();
        // The lookup runs only when no code is saved and the network is reachable. A failed or
        // empty answer is saved as "unknown", so later runs do not ask again. With neither a saved
        // code nor a network, the code stays the empty default and isReady still turns true.
        if (countryCode.Equals(string.Empty) && IsNetworkAvailable)
        {
            WWW www = new WWW(url);
            yield return www;
            CountryInfo jo = JsonReader.Deserialize<CountryInfo>(www.text);
            if (jo != null && !string.IsNullOrEmpty(jo.country))
            {
                // The answer is lowercased before it is saved and looked up, so cache keys must
                // match it in lowercase.
                countryCode = jo.country.ToLower();
            } else
            {
                countryCode = "unknown";
            }            
            SaveCountryCode(countryCode);
        }
        // Flag and name are filled only for a cached code; otherwise they keep the Awake values
        // while the code itself is still stored.
        if (cachedData.ContainsKey(countryCode))
        {
            myInfo.flag = cachedData[countryCode].flag;
            myInfo.countryName = cachedData[countryCode].countryName;
        }
        myInfo.countryCode = countryCode;
        isReady = true;
    }

    string GetSaveCountryCode()
    {
        return PlayerPrefs.GetString("countryCode", string.Empty);
    }

    void SaveCountryCode(string countryCode)
    {
        PlayerPrefs.SetString("countryCode", countryCode);
    }

    public static bool IsNetworkAvailable
    {
        get
        {
            // Checks if the device can reach the internet via LAN/WWAN.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }

            return true;
        }
    }
}
