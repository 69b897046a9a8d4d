/*
 * Shows the combat power with thousands separators and highlights one of five leagues by comparing
 * it with four ascending thresholds. The thresholds come from the CrossAdsManager config when one
 * is loaded.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class PanelCPInfo : SingletonPopup<PanelCPInfo>
{
	public Text txtCombatPower;

	public GameObject[] currentLeague;
	public Text[] txtNameLeague;

	/// <summary>
	/// Defaults used when no config is loaded; a config array must also hold at least four values,
	/// and both UI arrays need five entries.
	/// </summary>
	float[] combatList = new float[] { 90000, 170000, 300000, 450000};
	
	public void Show ()
	{
		txtCombatPower.text = ItemManager.combatPower.ToString ("n0");
		if (CrossAdsManager.Instance.Config != null) {
			combatList = CrossAdsManager.Instance.Config.combatPowerPvPRanges;
		}

		// With the defaults, 200000 lies between 170000 and 300000 and selects index 2; a negative
		// power matches no branch.
		if (ItemManager.combatPower >= 0 && ItemManager.combatPower < combatList [0]) {
			currentLeague [0].SetActive (true);
			txtNameLeague [0].color = Color.yellow;
		} else if (ItemManager.combatPower >= combatList [0] && ItemManager.combatPower < combatList [1]) {
			currentLeague [1].SetActive (true);
			txtNameLeague [1].color = Color.yellow;
		} else if (ItemManager.combatPower >= combatList [1] && ItemManager.combatPower < combatList [2]) {
			currentLeague [2].SetActive (true);
			txtNameLeague [2].color = Color.yellow;
		} else if (ItemManager.combatPower >= combatList [2] && ItemManager.combatPower < combatList [3]) {
			currentLeague [3].SetActive (true);
			txtNameLeague [3].color = Color.yellow;
		} else if (ItemManager.combatPower >= combatList [3]) {
			currentLeague [4].SetActive (true);
			txtNameLeague [4].color = Color.yellow;
		}

		Show (null, true, null);
	}
}
