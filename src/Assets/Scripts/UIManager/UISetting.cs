/*
 * Settings popup whose one action passes the chosen language to the localization manager.
 */
using ABIPlugins;
using Localization;

public class UISetting : SingletonPopup<UISetting>
{
	public void ChangeLanguage(LanguageSetting language)
	{
		TSingleton<LocalizationManager>.Instance.ChangeLaguage(language);
	}
}
