/*
 * In-app purchase popup that shows only the tab at the given index and keeps
 * ItemManager.isDialogInappShow true while open. Both Hide overloads clear that flag before
 * hiding.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;

public class DialogInapp : SingletonPopup<DialogInapp>
{
	public List<GameObject> listTab;
	public int currentTab;

	public void Show(int tab, bool istab = true)
	{
		currentTab = tab;
		for (int i = 0; i < listTab.Count; i++)
		{
			listTab[i].SetActive(i == tab);
		}
		ItemManager.isDialogInappShow = true;
		Show(null, istab, null);
	}

	public override void Hide()
	{
		ItemManager.isDialogInappShow = false;
		base.Hide();
	}

	public override void Hide(Action onHidden)
	{
		ItemManager.isDialogInappShow = false;
		base.Hide(onHidden);
	}
}
