/*
 * Stores and reads a DateTime in PlayerPrefs as a text value under key + "date".
 */
using System;
using System.Globalization;
using UnityEngine;

public static class DataTimeUtils
{
	public static void SetDate(string key, DateTime utcDate)
	{
		string value = utcDate.ToString_yyyyMMddHHmmss();
		PlayerPrefs.SetString(key + "date", value);
	}

	public static DateTime GetDate(string key)
	{
		string dateKey = (key + "date").ToString();
		// A missing key yields the current local time. A stored string not in exactly this format
		// makes ParseExact throw FormatException, and the result has Kind Unspecified.
		string value = PlayerPrefs.GetString(dateKey, DateTime.Now.ToString_yyyyMMddHHmmss());
		CultureInfo provider = CultureInfo.InvariantCulture;
		string format = "yyyyMMddHHmmss";
		return DateTime.ParseExact(value, format, provider);
	}
}
