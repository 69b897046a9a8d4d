/*
 * Applies a skin's colours to a ball particle system and to a trail material. The first instance
 * to wake becomes the static instance and keeps a list of every instance, so RefreshAll can
 * reapply the current skin to all of them.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;

public class MGBull7Sub : MonoBehaviour {
	public static MGBull7Sub instance;
	
	public Material trailMat;
	public ParticleSystem ball;
	private ParticleSystem.MainModule psMain;

	public Color[] mainColors;
	public Color[] trailColors;

	public int skinIndex = 0;

	// Debug
	[HideInInspector] public List<MGBull7Sub> b7subs;

	// Use this for initialization
	void Awake() 
	{
		// Only the first instance creates the list, and later instances add themselves to it.
		if(instance==null)
		{
			instance = this;

			b7subs = new List<MGBull7Sub>();
		}

		psMain = ball.main;
		// The call is forced because skinIndex starts at 0, so skin 0 would otherwise return early
		// and never apply its colours.
		SetSkin(ItemManager.indexSkinSpaceship7, true);

		// Debug
		if(MGDebugHotkey.instance!=null)
		{
			instance.b7subs.Add(this);
		}
	}

	public void SetSkin(int index, bool forced = false)
	{
		if(skinIndex == index && forced == false) return;

		skinIndex = index;

		// Only the static instance writes the trail material tint.
		if(instance==this)
		{
			trailMat.SetColor("_TintColor", trailColors[index]);
		}

		psMain.startColor = mainColors[index];
	}

	/*	DEBUG	*/
	public static void	RefreshAll()
	{
		if(instance==null || instance.b7subs==null) 
		{
			return;
		}
		
		foreach(MGBull7Sub b7 in instance.b7subs)
		{
			b7.SetSkin(ItemManager.indexSkinSpaceship7, true);
		}
	}

}
