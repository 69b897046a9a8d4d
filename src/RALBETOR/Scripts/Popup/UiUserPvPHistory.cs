/*
 * Shows a player's PvP history popup. It loads the avatar by the user's k value, shows the clan
 * name and icon only when clanAvatar is non-zero, sets the player name, and hands each history
 * entry to the row at the same index before opening.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BraroTo.Data;
public class UiUserPvPHistory : ABIPlugins.SingletonPopup<UiUserPvPHistory> {
	public Image userAvatar;
	public Image clanAvatar;
	public Text nameUser;
	public Text nameClan;
	public Button btnClose;
	public List<ShowUserPvPHistory> listShow = new List<ShowUserPvPHistory>();
	public void Show(List<PvPUserHistory> result, User thisUser){
		Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(userAvatar, thisUser.k);
		if (thisUser.clanAvatar != 0) {
			nameClan.text = thisUser.clanName;
			clanAvatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(thisUser.clanAvatar, thisUser.clanAvatarVip);
		} else {
			nameClan.gameObject.SetActive(false);
			clanAvatar.gameObject.SetActive(false);
		}
		nameUser.text = thisUser.n;
		var count = result.Count;
		if (count > 0) {
			Debug.Log("count Player " + result[0].opIds.Count);
		}
		// listShow needs at least as many rows as result has entries; otherwise the index throws
		// and Show is never reached.
		for (int i = 0; i < count; i++) {
			listShow[i].Show(result[i]);
		}
		Show();
	}
	void Close(){
		Hide();
	}
}
