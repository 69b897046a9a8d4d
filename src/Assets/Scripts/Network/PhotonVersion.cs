/*
 * Stores the input field's text under the "photonVersion" PlayerPrefs key on every call.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotonVersion : MonoBehaviour
{
	public InputField inputCode;

	public void OnValueChange()
	{
		string code = inputCode.text;
		PlayerPrefs.SetString("photonVersion", code);
	}
}
