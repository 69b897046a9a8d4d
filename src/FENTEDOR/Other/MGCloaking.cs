/*
 * Cloaks a boss by tweening the material's "_Progress" float through the alpha property. Engage
 * fades to minAlpha, disables enabled module hitboxes and health bars unless getHitCloaked is set,
 * activates enableOnCloak objects and plays the audio forward. Disengage reverses each step, plays
 * the clip backward and re-arms the auto cloak. Optional coroutines disengage after autoDisengage
 * seconds and cloak again after a random delay drawn from the two values in randomAutoCloak.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;

public class MGCloaking : MonoBehaviour {
	public MGBossController boss;
	public GameObject[] enableOnCloak;

	public bool isCloaked = false;
	public bool getHitCloaked = false;

	public Material mat;
	public float minAlpha = 0;
	public float duration = 1f;
	public float autoDisengage = 5f;
	public bool visibleOnEnable = true;
	public bool visibleOnDisable = true;

	/// <summary>
	/// The getter rereads the material, so it reflects the tween's current value.
	/// </summary>
	float _alpha = 1;
	public float alpha
	{
		get
		{
			_alpha = mat.GetFloat("_Progress");
			return _alpha;
		}
		set
		{
			_alpha = value;
			mat.SetFloat("_Progress", _alpha);
		}
	}

	public AudioSource aSrc;
	public float[] randomAutoCloak;
	public bool disengageOnEnable;

	void Awake() 
	{
		// Pushes the initial value of 1 to the material.
		alpha = _alpha;
	}

	void OnEnable()
	{
		if(disengageOnEnable)
		{
			// Marking the boss invisible and cloaked lets Disengage, which returns when not
			// cloaked, fade it in from 0.
			alpha = 0;
			isCloaked = true;
			Disengage();
		}
		else if(visibleOnEnable)
		{
			alpha = 1;
		}

		if(isCloaked && autoDisengage > 0)
		{
			StartCoroutine(DelayDisengage());
		}

		// Exactly two entries are needed, read as the minimum and maximum delay.
		if(randomAutoCloak.Length == 2)
		{
			StartCoroutine(AutoCloak(UnityEngine.Random.Range(randomAutoCloak[0], randomAutoCloak[1])));
		}
	}

	void OnDisable()
	{
		if(twn!=null && twn.IsActive())
		{
			twn.Kill();
		}

		if(visibleOnDisable)
		{
			alpha = 1;
		}
	}

	IEnumerator AutoCloak(float dur)
	{
		yield return new WaitForSeconds(dur);
		Engage();
	}

	public void Engage()
	{
		if(isCloaked)
		{
			return;
		}
		isCloaked = true;
		Fade(minAlpha, duration);
		
		if(autoDisengage > 0)
		{
			StartCoroutine(DelayDisengage());
		}

		if(!getHitCloaked && boss!=null)
		{
			// Only the modules this call disables are recorded, so Disengage restores exactly
			// those.
			mods.Clear();
			foreach(MGBaseModule mod in boss.childModules)
			{
				if(mod.hitBox!=null && mod.hitBox.enabled)
				{
					mods.Add(mod);
					mod.hitBox.enabled = false;
					mod.healthBar.gameObject.SetActive(false);
				}
			}
		}

		foreach(GameObject go in enableOnCloak)
		{
			go.SetActive(true);
		}

		if(aSrc!=null)
		{
			// The sound restarts from the beginning at normal pitch.
			aSrc.timeSamples = 0;
			aSrc.pitch = 1;
			aSrc.Play();
		}
	}

	List<MGBaseModule> mods = new List<MGBaseModule>();
	IEnumerator DelayDisengage()
	{
		yield return new WaitForSeconds(autoDisengage);
		Disengage();
	}

	public void Disengage()
	{
		if(!isCloaked) return;

		// This cancels any pending auto-disengage or auto-cloak coroutine.
		StopAllCoroutines();

		isCloaked = false;
		Fade(1, duration);

		if(!getHitCloaked && mods.Count>0)
		{
			foreach(MGBaseModule mod in mods)
			{
				mod.hitBox.enabled = true;
				// Health bars come back only when there is no boss or the boss doesn't hide them.
				if(boss==null || boss.hideHealthBars==false)
				{
					mod.healthBar.gameObject.SetActive(true);
				}
			}
			mods.Clear();
		}

		foreach(GameObject go in enableOnCloak)
		{
			go.SetActive(false);
		}

		if(aSrc!=null)
		{
			// A pitch of -1 from the last sample plays the engage sound in reverse.
			aSrc.timeSamples = aSrc.clip.samples-1;
			aSrc.pitch = -1;
			aSrc.Play();
		}

		if(randomAutoCloak.Length == 2)
		{
			StartCoroutine(AutoCloak(UnityEngine.Random.Range(randomAutoCloak[0], randomAutoCloak[1])));
		}
	}

	Tween twn;
	public void Fade(float to, float dur = 1, float from = -2)
	{
		// Any from value below -1, such as the default -2, means starting from the current alpha.
		if(from < -1) from = alpha;

		if(twn!=null && twn.IsActive())
		{
			twn.Kill();
		}
		alpha = from;

		// The tween reads and writes through alpha, so each step updates the material.
		twn = DOTween.To(()=>alpha, x=> alpha = x, to, dur);
	}

}
