/*
 * Per-developer console logging: LoadSettings builds three dictionaries keyed by DevId (hex color,
 * parsed Color, enabled flag) from PlayerPrefs or built-in defaults, and Log colors and filters
 * messages through them. Log loads settings lazily on first use, so no setup call is needed first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MGDebug
{
	public static	Dictionary<DevId, bool>					logEnabledDevs;
	public static	Dictionary<DevId, Color>				logColors;
	public static	Dictionary<DevId, string>				logHexColors;
					
	public static	bool									settingsLoaded;

	/// <summary>
	/// Passing useDefault true rebuilds every entry from the built-in colors with logging enabled,
	/// ignoring stored prefs, even when settings are already loaded.
	/// </summary>
	public static void LoadSettings(bool useDefault = false)
	{
		if (!useDefault && settingsLoaded) return;
		
		logHexColors	= new Dictionary<DevId, string>();
		logColors		= new Dictionary<DevId, Color>();
		logEnabledDevs	= new Dictionary<DevId, bool>();
				
		foreach (DevId dev in Enum.GetValues(typeof(DevId)))
		{
			string colorKey		= "LogColor_" + dev.ToString();
			if (!useDefault && PlayerPrefs.HasKey(colorKey))				
				logHexColors[dev] = PlayerPrefs.GetString(colorKey);
			
			else {
				// Every DevId needs either a stored color or a case here, because the line after
				// this block reads logHexColors[dev] for each DevId.
				switch (dev)
				{
					case DevId.NONE				:	logHexColors[dev] = "CCCCCC";		break;
					case DevId.Melvovex           :	logHexColors[dev] = "FF004F";		break;
					case DevId.Quarelix				:	logHexColors[dev] = "FFAE00";		break;
					case DevId.Dung				:	logHexColors[dev] = "77F80D";		break;
					case DevId.Tan				:	logHexColors[dev] = "FF00AE";		break;
					case DevId.Syvaza			:	logHexColors[dev] = "00ABFF";		break;
				}				
			}
			
			logColors[dev]	= logHexColors[dev].ToColor();
												
			string enableKey	= "LogEnabled_" + dev.ToString();
			// A stored int above zero enables logging for that developer, and zero or below
			// disables it.
			if (!useDefault && PlayerPrefs.HasKey(enableKey))
				logEnabledDevs[dev] = PlayerPrefs.GetInt(enableKey) > 0;
			
			else
				logEnabledDevs[dev] = true;
		}		
		settingsLoaded   = true;
	}
	
    public static void Log(DevId dev, string str)
    {
		MGDebug.LoadSettings();
		
		if (logEnabledDevs[dev])
            Debug.Log("<color=#" + logHexColors[dev] + ">" + str + "</color>");
    }   	
}
