/*
 * Drives the HUD temperature gauge and a full-screen tint. SetTemperature updates the text, fill
 * and colour, and fades the gauge out 3 seconds after the value settles at 50, while any other
 * value cancels that fade and shows the gauge. SetScreenColorTemp maps a temperature state to a
 * tint and tweens the screen image to it over 0.4 seconds, skipping repeated states.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class MGCanvasHUD : MonoBehaviour {
	public UnityEngine.UI.Image imgScreenColor;

	public Color screenColorNormal = new Color(0, 0, 0, 0);
	public Color screenColorBurned = new Color(0, 0, 0, 0);
	public Color screenColorChilled = new Color(0, 0, 0, 0);
	public Color screenColorFrozen = new Color(0, 0, 0, 0);

	public CanvasGroup cgTemperature;
	public UnityEngine.UI.Text txtTemperature;
	public UnityEngine.UI.Image imgTemperatureFill;
	public UnityEngine.UI.Image imgTemperatureFillEnd;
	public UnityEngine.UI.Image imgMarkBurned;
	public UnityEngine.UI.Image imgMarkChilled;
	public Color colorTempNorm = Color.grey;
	public Color colorTempBurn = Color.red;
	public Color colorTempCold = Color.blue;

	Tween twnFadeTemp;

	public void SetTemperature(float _temperature)
	{
		// A value of 50 is neutral. The fade starts only when none is running, so repeated calls
		// at 50 don't restart the 3-second delay.
		if(_temperature == 50 && cgTemperature.alpha > 0 && (twnFadeTemp == null || !twnFadeTemp.IsActive()))
		{
			twnFadeTemp = cgTemperature.DOFade(0, 0.3f).SetDelay(3);
		}
		else if(_temperature != 50 || twnFadeTemp == null || !twnFadeTemp.IsActive())
		{
			if(twnFadeTemp != null && twnFadeTemp.IsActive())
			{
				twnFadeTemp.Kill();
			}
			if(cgTemperature.alpha != 1f)
			{
				cgTemperature.alpha = 0.9f;
			}
		}

		txtTemperature.text = _temperature.ToString("F0") + "ºC";
		// The gauge spans 0 to 100. For example, 75 gives a fill of 0.75 and the burn colour,
		// since it is at least 70.
		imgTemperatureFill.fillAmount = _temperature / 100f;
		imgTemperatureFill.color = _temperature >= 70 ? colorTempBurn :
									_temperature <= 30 ? colorTempCold : colorTempNorm ;
		imgTemperatureFillEnd.color = imgTemperatureFill.color;
	}

	Tween twnScreenColor;
	/// <summary>
	/// This field starts at the enum's default value, so a first call with that state returns
	/// early.
	/// </summary>
	TemperatureState curTempState;
	public void	SetScreenColor(Color c)
	{
		// The running tween is killed so that two tweens don't drive the image colour at once.
		if(twnScreenColor != null && twnScreenColor.IsActive())
		{
			twnScreenColor.Kill();
		}
		twnScreenColor = imgScreenColor.DOColor(c, 0.4f).SetEase(Ease.Linear);
	}

	public void SetScreenColorTemp(TemperatureState tempState)
	{	
		if(curTempState == tempState) return;

		curTempState = tempState;
		switch(tempState)
		{
		case TemperatureState.normal:
			SetScreenColor(screenColorNormal);
			break;
		case TemperatureState.burned:
			SetScreenColor(screenColorBurned);
			break;
		case TemperatureState.chilled:
			SetScreenColor(screenColorChilled);
			break;
		case TemperatureState.frozen:
			SetScreenColor(screenColorFrozen);
			break;
		default:
			break;
		}
	}
}
