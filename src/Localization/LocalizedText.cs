/*
 * Shows the localized string for key, formatted with up to two replacement values, in a Text
 * and/or TextMesh on the same object. It listens to OnLanguageSettingChangeEvent only while
 * enabled, and Start waits frame by frame until the manager is ready before the first fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
namespace Localization
{
    public class LocalizedText : MonoBehaviour
    {
        public string key;
        public string replaceValue;
        public string replaceValue2;
        public bool reloadOnEnable=false;
        private Text text;
        private TextMesh textMesh;
        void OnEnable()
        {
            TSingleton<LocalizationManager>.Instance.OnLanguageSettingChangeEvent += OnLanguageChange;
            // OnEnable runs before Start, so on the first enable the components aren't cached yet
            // and this reload writes nothing to them.
            if(reloadOnEnable)
            {
                OnLanguageChange();
            }
        }
        void OnDisable()
        {
            TSingleton<LocalizationManager>.Instance.OnLanguageSettingChangeEvent -= OnLanguageChange;
        }
        // Use this for initialization
        IEnumerator Start()
        {
            text = this.GetComponent<Text>();
            textMesh = this.GetComponent<TextMesh>();
            while (TSingleton<LocalizationManager>.Instance.GetIsReady() == false)
            {
                yield return null;
            }
            ChangeText(key, replaceValue, replaceValue2);
        }

        /// <summary>
        /// Call when the language is Changed
        /// </summary>
        public void OnLanguageChange()
        {
            ChangeText(key, replaceValue, replaceValue2);
        } 

        /// <summary>
        /// Change the localized text by lable key
        /// </summary>
        /// <param name="key">The lable key</param>
        private void ChangeText(string key, string replaceValue,string replaceValue2)
        {
            string value = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(key, replaceValue, replaceValue2);
            // An empty value leaves the current text unchanged; a missing key still shows the
            // manager's fallback text.
            if (text != null && !string.IsNullOrEmpty(value))
            {
                text.text = value;
            }
            if (textMesh != null && !string.IsNullOrEmpty(value))
            {
                textMesh.text = value;
            }
        }
    }
}
