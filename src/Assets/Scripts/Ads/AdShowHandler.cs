/*
 * Chooses, on each call, whether to show an AdMob ad, an in-app popup or nothing. While the
 * first-open PlayerPrefs flag is set, the first calls return nothing, and nothing is returned
 * below a minimum campaign level. Otherwise it cycles through a pattern parsed lazily from the
 * config string.
 */
using UnityEngine;

public class AdShowHandler {
	
	int delayShowCount = 0;
	
	AdShowAction[] _adShowAction;
	int _adShowActionIndex = 0;
	
	int minLevel;
	
	string config = "ianiannn";
	
	int maxDelayCountToEnableShowAd = 3;

	public AdShowHandler(string handler, int maxDelayCountToEnableShowAd = 3, int level = 5)
	{
		config = handler;
		minLevel = level;
		this.maxDelayCountToEnableShowAd = maxDelayCountToEnableShowAd;
	}
	
	public AdShowAction GetNextAdShowAction()
	{
		// With the default limit of 3, the first three calls return Nothing and the third clears
		// the flag. Later sessions skip this step.
		if(PlayerPrefs.GetInt("checkAdShowFirstOpen", 1) == 1 && delayShowCount <= maxDelayCountToEnableShowAd)
		{
			delayShowCount++;
			if(delayShowCount == maxDelayCountToEnableShowAd)
			{
				PlayerPrefs.SetInt("checkAdShowFirstOpen", 0);
			}
			
			return AdShowAction.Nothing;
		}
		
		if(DecodeData.Get(GAMESTATE.LEVEL, 1) < minLevel)
		{
			return AdShowAction.Nothing;
		}
		
		if(_adShowAction == null)
		{
			// The pattern is parsed only on first use and then reused.
			_adShowAction = ParseAdShowActionConfig(config);
		}

		var nextAdShowAction = AdShowAction.AdmobShow;

		if(_adShowAction.Length > 0)
		{
			nextAdShowAction = _adShowAction[_adShowActionIndex];
		}

		// The index wraps around, so "ian" yields InappPopup, AdmobShow, Nothing, and then
		// repeats.
		_adShowActionIndex++;
		if(_adShowActionIndex >= _adShowAction.Length)
			_adShowActionIndex = 0;

		return nextAdShowAction;
	}
	
	private AdShowAction[] ParseAdShowActionConfig(string config)
	{
		if(string.IsNullOrEmpty(config))
		{
			return new AdShowAction[]{AdShowAction.AdmobShow};
		}
		
		AdShowAction[] adActions;

		char[] adActionsChar = config.ToCharArray();
		
		adActions = new AdShowAction[adActionsChar.Length];
		
		for(int i = 0; i < adActionsChar.Length; i++)
		{
			// Any character other than 'i' or 'a' maps to Nothing. A null or empty config gives a
			// single AdmobShow instead.
			if(adActionsChar[i] == 'i')
				adActions[i] = AdShowAction.InappPopup;
			else if(adActionsChar[i] == 'a')
				adActions[i] = AdShowAction.AdmobShow;
			else 
				adActions[i] = AdShowAction.Nothing;
		}
		return adActions;
	}
}
