/*
 * Shows the weekly quest icon and a progress counter. Start picks the event sprite or the current
 * week's sprite, then fills the text, which UpdateText can refresh later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIQuestProgress : MonoBehaviour {
	public Image imgQuest;
	public List<Sprite> listSprQuest;
	public Sprite sprHalloween;
	public Text txtProgress;
	// Use this for initialization
	void Start () {
		if (ItemManager.isCurrentEvent) {
			imgQuest.sprite = sprHalloween;
		}
		else {
			// Weeks are one-based: week 1 uses listSprQuest[0].
			imgQuest.sprite = listSprQuest[ItemManager.Instance.GetCurrentWeek()-1];
		}
		imgQuest.SetNativeSize ();
		UpdateText ();
	}
	public void UpdateText(){
		// Progress is capped at the target, so 7 of target 5 reads 5/5 and 3 reads 3/5.
		if(ItemManager.Instance.GetItemWeekyQuest()<WeekyQuestManager.instance.listWeekyQuest[ItemManager.Instance.GetCurrentWeekyQuest()-1].target){
			txtProgress.text = ItemManager.Instance.GetItemWeekyQuest().ToString() + "/" + WeekyQuestManager.instance.listWeekyQuest[ItemManager.Instance.GetCurrentWeekyQuest()-1].target.ToString ();
		}
		else{
			txtProgress.text = WeekyQuestManager.instance.listWeekyQuest[ItemManager.Instance.GetCurrentWeekyQuest()-1].target.ToString () + "/" + WeekyQuestManager.instance.listWeekyQuest[ItemManager.Instance.GetCurrentWeekyQuest()-1].target.ToString ();
		}
			

	}
}
