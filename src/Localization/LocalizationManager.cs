/*
 * Keeps one language's strings in a dictionary and serves them by key. The chosen language is an
 * int stored in PlayerPrefs under "Language", derived from the device language on first run. Its
 * LanguageSetting name is the name of the JSON TextAsset in Resources that LoadLocalizedText
 * parses. Start loads once, ChangeLaguage stores a new choice and reloads, and each load raises
 * OnLanguageSettingChangeEvent so LocalizedText components refresh; isReady stays false until the
 * first load ends.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Localization
{
    /// <summary>
    /// JsonUtility needs these Serializable types; the file must hold a top-level "items" array of
    /// objects with "key" and "value" fields.
    /// </summary>
    [System.Serializable]
    public class LocalizationData
    {
        public LocalizationItem[] items;
    }
    [System.Serializable]
    public class LocalizationItem
    {
        public string key;
        public string value;
    }
    public class LocalizationManager : TSingleton<LocalizationManager>
    {
        public const string PREFS_LANGUAGE_SETTING = "langSettings";
        public string[] languageName = { "English", "Bahasa Indonesia", "Português", "日本語", "中文", "Español", "Русский", "한국어", "Italiano", "Deutsch", "Français", "Tiếng Việt", "Thai", "Turkish" };
        private Dictionary<string, string> localizedText;
        private string missingTextString = "Localized text not found";
        public OnLanguageChangeDelegate OnLanguageSettingChangeEvent;
        private bool isReady = false;

        // Use this for initialization
        void Start()
        {
            string jsonFileName = LoadLanguageSetting();
            LoadLocalizedText(jsonFileName);
        }

        

        /// <summary>
        /// Acts only when no language was ever stored (GetLanguage returns -1). Device languages
        /// outside the listed cases fall back to English, and the choice is stored at once, so
        /// later runs skip this.
        /// </summary>
        private void CheckDeviceSetting()
        {
            if(GetLanguage()==-1)
            {
                LanguageSetting language = LanguageSetting.English;
                switch(Application.systemLanguage)
                {
                    case SystemLanguage.English:
                        language = LanguageSetting.English;
                        break;
                    case SystemLanguage.Indonesian:
                        language = LanguageSetting.Indonesian;
                        break;
                    case SystemLanguage.Portuguese:
                        language = LanguageSetting.Portuguese;
                        break;
                    case SystemLanguage.Japanese:
                        language = LanguageSetting.Japanese;
                        break;
                    case SystemLanguage.Chinese:
                        language = LanguageSetting.Chinese;
                        break;
                    case SystemLanguage.Spanish:
                        language = LanguageSetting.Spanish;
                        break;
                    case SystemLanguage.Russian:
                        language = LanguageSetting.Russian;
                        break;
                    case SystemLanguage.Korean:
                        language = LanguageSetting.Korean;
                        break;
                    case SystemLanguage.Italian:
                        language = LanguageSetting.Italian;
                        break;
                    case SystemLanguage.German:
                        language = LanguageSetting.German;
                        break;
                    case SystemLanguage.French:
                        language = LanguageSetting.French;
                        break;
                    case SystemLanguage.Vietnamese:
                        language = LanguageSetting.Vietnamese;
                        break;
                    case SystemLanguage.Thai:
                        language = LanguageSetting.Thai;
                        break;
                    case SystemLanguage.Turkish:
                        language = LanguageSetting.Turkish;
                        break;
                    default:
                        language = LanguageSetting.English;
                        break;
                }
                SetLanguage((int)language);
            }
        }
        /// <summary>
        /// Get the localized text
        /// </summary>
        /// key: lable key
        /// <returns></returns>
        public string GetLocalizedValue(LocalizationKey key)
        {
            return GetLocalizedValue(key.ToString());
        }

        /// <summary>
        /// The inner call binds to the one-argument overload, which C# prefers over one that needs
        /// omitted optional arguments, so this does not call itself; the string overload below
        /// works the same way. Null replacement values format as empty text, while {2} or higher or
        /// stray braces make string.Format throw.
        /// </summary>
        public string GetLocalizedValue(LocalizationKey key, object replaceValue = null, object replaceValue2 = null)
        {
            string value = GetLocalizedValue(key);
            value = string.Format(value, replaceValue, replaceValue2);
            return value;
        }
        /// <summary>
        /// Returns the fallback text and logs an error for an unknown key. localizedText is null
        /// until the first load, so calling this earlier throws; LocalizedText waits on GetIsReady
        /// before calling it.
        /// </summary>
        public string GetLocalizedValue(string key)
        {
            string value = missingTextString;
            if (localizedText.ContainsKey(key))
            {
                value = localizedText[key];
            }
            else
            {
                Debug.LogError("Can not find localized text with key: " + key);
            }
            return value;
        }

        public string GetLocalizedValue(string key, object replaceValue = null, object replaceValue2 = null)
        {
            string value = GetLocalizedValue(key);
            value = string.Format(value, replaceValue, replaceValue2);
            return value;
        }
        /// <summary>
        /// Reload all localization data
        /// </summary>
        public void ReloadLanguageData()
        {
            string jsonFileName = LoadLanguageSetting();
            LoadLocalizedText(jsonFileName);
        }

        /// <summary>
        /// Stores the enum's int value and reloads; e.g. LanguageSetting.German makes the next load
        /// read the Resources asset named "German".
        /// </summary>
        public void ChangeLaguage(LanguageSetting lang)
        {
            SetLanguage((int)lang);
            ReloadLanguageData();
        }
        /// <summary>
        /// Load language selected by user.
        /// If user hasn't selected a language.Find out device language and use that.
        /// </summary>
        /// <returns>Language code stored in play prefs</returns>
        public string LoadLanguageSetting()
        {
            // Guarantees a stored language before reading it back; an int with no matching
            // LanguageSetting member turns into its digits and is used as the asset name.
            CheckDeviceSetting();
            return ((LanguageSetting)GetLanguage()).ToString();
        }

        public bool GetIsReady()
        {
            return isReady;
        }
        /// <summary>
        /// Load localization data
        /// </summary>
        /// <param name="jsonFileName">The json file in Resources folder</param>
        private void LoadLocalizedText(string jsonFileName)
        {
            // A new dictionary replaces the old one, so the previous language's strings are gone.
            // If no asset has that name, targetFile is null and reading text throws before isReady
            // is set.
            localizedText = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(jsonFileName))
            {
                //Load json file by file name from Resources folder
                TextAsset targetFile = Resources.Load<TextAsset>(jsonFileName);
                //Read the json file
                string dataAsJson = targetFile.text;
                //Using unity function to parse json file 
                LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);
                //Parse data to dictionary
                for (int i = 0; i < loadedData.items.Length; i++)
                {
                    // When a key appears more than once, the first value is kept and later ones
                    // are dropped.
                    if (!localizedText.ContainsKey(loadedData.items[i].key.ToString()))
                    {
                        localizedText.Add(loadedData.items[i].key.ToString(), loadedData.items[i].value);
                    }
                }
                // Listeners hear only about loads that read a file; the empty-name path still sets
                // isReady.
                if (OnLanguageSettingChangeEvent != null)
                {
                    OnLanguageSettingChangeEvent();
                }
            }
            else
            {
                Debug.LogError("Can not find file!" + jsonFileName);
            }

            isReady = true;
        }

        public void SetLanguage(int index)
        {
            PlayerPrefs.SetInt("Language", index);
        }
        public int GetLanguage()
        {
            int language=PlayerPrefs.GetInt("Language",-1);
            return language;
        }
    }
}
