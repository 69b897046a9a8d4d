/*
 * Static extension helpers for Unity transforms, UI, colors, collections, dates and LitJson data.
 * Most helpers stand alone; a few build on others, such as LookAt2D on SetEulerAnglesZ,
 * AttachEventTrigger on GetOrAddComponent and ToInt on ToFloat.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MGExtensionMethods
{
    /// <summary>
    /// Returns the existing component if there is one and adds one otherwise, so repeated calls
    /// never add a second copy.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    public static void SetLocalEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 angles = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(angles.x, angles.y, z);
    }

    public static void SetEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 angles = transform.eulerAngles;
        transform.eulerAngles = new Vector3(angles.x, angles.y, z);
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x, y, position.z);
    }

    public static int GetChildCount(this Transform transform)
    {
        return transform.childCount;
    }

    /// <summary>
    /// Turns the transform's X axis toward the target by setting only the Z rotation; a target up
    /// and to the left at gap (-1, 1) gives Atan2 = 135 degrees.
    /// </summary>
    public static void LookAt2D(this Transform transform, Transform target)
    {
        Vector3 gap = target.position - transform.position;
        transform.SetEulerAnglesZ(Mathf.Atan2(gap.y, gap.x) * Mathf.Rad2Deg);
    }

    public static void ZeroToParent(this Transform transform, bool position = true, bool rotation = true, bool scale = true)
    {
        if (position)
        {
            transform.localPosition = Vector3.zero;
        }
        if (rotation)
        {
            transform.localRotation = Quaternion.identity;
        }
        if (scale)
        {
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Returns the index of the lowest set bit; mask 0b1100 (layers 2 and 3) gives 2, and an empty
    /// mask also gives 0.
    /// </summary>
    public static int ToLayer(this LayerMask mask)
    {
        int value = mask.value;
        for (int layer = 0; layer < 32; layer++)
        {
            if ((value & (1 << layer)) != 0)
            {
                return layer;
            }
        }
        return 0;
    }

    /// <summary>
    /// The top inset is stored as a negative offsetMax.y, so SetTop(10) writes -10 and GetTop reads
    /// it back as 10.
    /// </summary>
    public static void SetTop(this RectTransform rectTransform, float top)
    {
        rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -top);
    }

    public static float GetTop(this RectTransform rectTransform)
    {
        return -rectTransform.offsetMax.y;
    }

    public static void SetBottom(this RectTransform rectTransform, float bottom)
    {
        rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, bottom);
    }

    public static float GetBottom(this RectTransform rectTransform)
    {
        return rectTransform.offsetMin.y;
    }

    public static void SetAlpha(this Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }

    /// <summary>
    /// Parses RRGGBB or RRGGBBAA hex, with or without a leading '#', and alpha defaults to 255;
    /// "#FF8000" gives (1, 0.502, 0, 1). Strings shorter than six digits throw from Substring, and
    /// non-hex digits throw FormatException.
    /// </summary>
    public static Color ToColor(this string hex)
    {
        string value = hex.TrimStart('#');
        byte r = byte.Parse(value.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(value.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(value.Substring(4, 2), NumberStyles.HexNumber);
        byte a = value.Length >= 8 ? byte.Parse(value.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// Each call adds a new entry, so calling it twice for one event type fires the callback twice;
    /// the callback receives the bound value rather than the event data.
    /// </summary>
    public static void AttachEventTrigger(this GameObject go, Action<string> callback, string value, EventTriggerType eventType)
    {
        EventTrigger trigger = go.GetOrAddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(delegate (BaseEventData data)
        {
            callback(value);
        });
        trigger.triggers.Add(entry);
    }

    public static bool In<T>(this T value, params T[] candidates)
    {
        return Array.IndexOf(candidates, value) >= 0;
    }

    public static bool Contains<T>(this T[] array, T item)
    {
        return array != null && Array.IndexOf(array, item) >= 0;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so any index from 0 to Count-1 can be
    /// picked; an empty list throws.
    /// </summary>
    public static T GetRandomElement<T>(this IList<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Fisher–Yates shuffle in place: each slot, from the end down, swaps with a random slot at or
    /// before it, which gives every order an equal chance.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    public static void AddDistinct<T>(this List<T> list, T item)
    {
        if (!list.Contains(item))
        {
            list.Add(item);
        }
    }

    public static void AddOrSet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        dictionary[key] = value;
    }

    public static string ToString_yyyyMMddHHmmss(this DateTime date)
    {
        return date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Walks the keys in enumeration order and returns the one at position index; an index past the
    /// last key throws ArgumentOutOfRangeException.
    /// </summary>
    public static string GetKeyByIndex(this JsonData data, int index)
    {
        int i = 0;
        foreach (string key in data.Keys)
        {
            if (i == index)
            {
                return key;
            }
            i++;
        }
        throw new ArgumentOutOfRangeException("index");
    }

    /// <summary>
    /// Goes through the float parse, and Math.Round rounds halves to even, so "2.5" gives 2 and
    /// "3.5" gives 4.
    /// </summary>
    public static int ToInt(this JsonData data)
    {
        return (int)Math.Round(data.ToFloat());
    }

    /// <summary>
    /// Parses the value's text with the invariant culture, so a decimal point is expected whatever
    /// the device locale is.
    /// </summary>
    public static float ToFloat(this JsonData data)
    {
        return float.Parse(data.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    public static bool HasParameter(this Animator animator, string paramName)
    {
        foreach (AnimatorControllerParameter param in animator.parameters)
        {
            if (param.name == paramName) return true;
        }
        return false;
    }
}
