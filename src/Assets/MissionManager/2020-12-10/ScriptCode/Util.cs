/*
 * Static helpers for Unity scripts: a coroutine that downloads JSON and hands the result or an
 * error message to callbacks, delayed-callback coroutines, array/list copying, random numbers
 * drawn from one shared generator under a lock, and lenient readers for values in a string-keyed
 * object dictionary. The coroutines only run when started through a MonoBehaviour's
 * StartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Util
{
    /// <summary>
    /// Guards rand, because System.Random is not thread-safe and every random helper here shares
    /// it.
    /// </summary>
    public static readonly object syncLock = new object();
    public static readonly System.Random rand = new System.Random();

    /// <summary>
    /// Download JSON text and deserialize it
    /// </summary>
    /// <param name="url"></param>
    public static IEnumerator DownloadTxt<T>(string url, Action<T> successCallback, Action<string> faildCallback)
    {
        var www = new WWW(url);

        // Polls once per frame until the request finishes.
        while (www.isDone == false)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error))
        {
            // successCallback runs inside the try, so an exception it throws is also reported
            // through faildCallback as its message.
            try
            {
                var json = JsonReader.Deserialize<T>(www.text);

                if (successCallback != null)
                {
                    successCallback(json);
                }
            }
            catch (Exception ex)
            {
                if (faildCallback != null)
                {
                    faildCallback(ex.Message);
                }
            }
        }
        else
        {
            // Reached only when the request reported a non-empty error. JSON parsing is never
            // attempted in that case.
            if (faildCallback != null)
            {
                faildCallback(www.error);
            }
        }
    }

    /// <summary>
    /// Display loader progress
    /// </summary>
    public static void ShowIndicator()
    {
        Handheld.StartActivityIndicator();
    }

    /// <summary>
    /// Array convert to list
    /// </summary>
    /// <param name="_arrays"></param>
    public static List<T> ArrayToList<T>(T[] _arrays)
    {
        List<T> _tmpList = new List<T>();

        // Copies element by element. A null array throws.
        for (int i = 0; i < _arrays.Length; i++)
        {
            _tmpList.Add(_arrays[i]);
        }

        return _tmpList;
    }

    //convert list to array
    public static T[] ListToArrays<T>(List<T> _list)
    {
        T[] _tempList = new T[_list.Count];

        for (int i = 0; i < _list.Count; i++)
        {
            _tempList[i] = _list[i];
        }

        return _tempList;
    }



    /// <summary>
    /// Waits in scaled game time, so the delay stretches or stops with Time.timeScale.
    /// </summary>
    public static IEnumerator IDelayForSecond(float second, Action callback)
    {
        yield return new WaitForSeconds(second);
        if (callback != null)
        {
            callback();
        }
        yield return null;
    }

    public static IEnumerator IDelayForSecond(float second, Action<GameObject[], int> callback)
    {
        yield return new WaitForSeconds(second);

        if (callback != null)
        {
        }
        yield return null;
    }

    public static int RandomSyncLockInt(int min, int max)
    {
        lock (syncLock)
        { // synchronize
            // Random.Next excludes its upper bound, so the +1 makes max inclusive. For example,
            // (1, 3) returns 1, 2 or 3.
            return rand.Next(min, max + 1);
        }
    }

    public static int RandomSyncLockData(int[] datas)
    {
        lock (syncLock)
        { // synchronize
            // Picks a uniformly random element. An empty array throws, because Next(0, 0) returns
            // 0 and index 0 does not exist.
            return datas[rand.Next(0, datas.Length)];
        }
    }

    public static float RandomSyncLockFloat(float min, float max)
    {
        lock (syncLock)
        { // synchronize
            // The integer part comes from whole numbers between min and max, and a fraction from
            // 0.00 to 0.99 is added in steps of 0.01. For example, min 1.5 and max 3.2 give a=2
            // and b=4. The integer part is then 2 or 3, plus the fraction.
            var a = Mathf.CeilToInt(min);
            var b = Mathf.FloorToInt(max) + 1;
            return rand.Next(a, b) + rand.Next(0, 100) * 0.01f;
        }
    }

    public static string TryGetDictString(Dictionary<string, object> dict, string key)
    {
        object _str = null;
        // A missing key and a stored null both fall through to the empty string.
        dict.TryGetValue(key, out _str);

        if (_str != null)
            return _str.ToString();

        return String.Empty;
    }

    public static float TryGetDictFloat(Dictionary<string, object> dict, string key)
    {
        object _str = null;
        dict.TryGetValue(key, out _str);

        float _val = 0f;

        // If parsing fails, TryParse sets _val to 0, so a missing key, a null value or text that
        // is not a number all return 0.
        if (_str != null)
            float.TryParse(_str.ToString(), out _val);

        return _val;
    }


    public static float[] TryGetDictFloats(Dictionary<string, object> dict, string key)
    {
        object _str = null;
        dict.TryGetValue(key, out _str);

        float[] _f = null;
        if (_str != null)
        {
            // A string is also IEnumerable, so a string value is read char by char.
            var _enum = _str as IEnumerable;
            if (_enum != null)
            {
                var i = 0;
                // The first pass only counts elements so the array can be sized. The second pass
                // fills it. Elements that are not numeric make float.Parse throw.
                foreach (var x in _enum)
                {
                    i++;
                }

                _f = new float[i];

                i = 0;
                foreach (var x in _enum)
                {
                    _f[i] = float.Parse(x.ToString());
                    i++;
                }
            }
        }

        // Null when the key is missing, the value is null or the value is not enumerable.
        return _f;
    }

    public static int TryGetDictInt(Dictionary<string, object> dict, string key)
    {
        object _str = null;
        dict.TryGetValue(key, out _str);

        int _val = 0;

        if (_str != null)
            int.TryParse(_str.ToString(), out _val);

        return _val;
    }

    public static Dictionary<string, object> TryGetDictByDict(Dictionary<string, object> topUser, string key)
    {
        // Unlike the other getters, this one indexes directly, so a missing key throws
        // KeyNotFoundException. A value of another type gives null.
        return topUser[key] as Dictionary<string, object>;
    }
}
