/*
 * When enabled, sets ItemManager.lvBossSee to the highest reachable boss level:
 * SyncDataUtil.MAX_LEVEL while an MGDebugHotkey instance exists, otherwise the stored LEVEL_BOSS
 * value. It then writes this boss's name into the boss chooser and, if lvBoss is at or below that
 * level, hides activeObj and turns every sprite white.
 */
using System.Collections.Generic;
using UnityEngine;
using ABIPlugins;
using DG.Tweening;
using UnityEngine.UI;

public class CheckBoss : MonoBehaviour
{
	public SpriteRenderer viewObj;
	public List<SpriteRenderer> listOtherView;
	public GameObject activeObj;
	public int lvBoss;

    int indexBoss;
	private void OnEnable()
	{
		if (MGDebugHotkey.instance != null)
		{
			ItemManager.lvBossSee = SyncDataUtil.MAX_LEVEL;
		}
		else
		{
			ItemManager.lvBossSee = (int)DecodeData.Get(GAMESTATE.LEVEL_BOSS, 0);
		}
		Debug.Log(ItemManager.lvBossSee);
		if (lvBoss == 72)
			indexBoss = 30;
		else if (lvBoss < 72 || lvBoss > (120))
		{
			indexBoss = lvBoss / 4;

		}
		else
		{
			indexBoss = (lvBoss - 4) / 4;
		}
        // Names are looked up at lvBoss / 4 minus one, so lvBoss 8 gives idBoss 2 and reads
        // listNameBoss[1].
        int idBoss = lvBoss / 4;
        UIChooseBoss.instance.txtNameBoss.text = UIChooseLevel.instance.listNameBoss[idBoss-1];
        
		if (lvBoss <= ItemManager.lvBossSee)
		{
			activeObj.SetActive(false);
			viewObj.color = Color.white;
			if (listOtherView.Count != 0)
			{
				for (int i = 0; i < listOtherView.Count; i++)
				{
					listOtherView[i].color = Color.white;
				}
			}
		}
		
	}
}
