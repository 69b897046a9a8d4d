/*
 * Spin wheel that can unlock ship 8. Spins are stored in PlayerPrefs, and the crystal count sets
 * the win chance. A click uses one spin, picks the final angle, hides the button and rotates the
 * wheel for 5 seconds. EndRotate then shows either the unlock or a failure message. AddSpin buys
 * one spin for 3000 gold.
 */
using System;
using Localization;
using DG.Tweening;
using UnityEngine;
using ABIPlugins;
using UnityEngine.UI;

public class SpinNewSpaceShip : MonoBehaviour
{
	public EventClickButton addSpin;

	public EventClickButton chanceCrystal;

	public TextMesh coutSpin;

	public TextMesh coutCrystal;

	public SoundFollow begin;

	public Transform circleSpin;

	public SoundFollow done;

	private Quaternion saveRotation;

	private Transform mTransform;

	public GameObject obGift;

	private int numSpin;

	public Image percentSpin;

	private bool takeGift;

	public GiftSpinController giftSpinObj;

	public TextMesh chanceGift;

	public Transform imgCoutSpin;

	private void Awake()
	{
		mTransform = transform;
	}

	private void Start()
	{
		addSpin.OnClickButton += AddSpin;
		chanceCrystal.OnClickButton += ChanceCrystal;
		saveRotation = circleSpin.localRotation;
	}

	private void OnEnable()
	{
		int crystal = DecodeData.Get(GAMESTATE.CRYSTAl, 0);
		numSpin = PlayerPrefs.GetInt("CoutSpinS8", 0);
		coutSpin.text = "x" + numSpin;
		coutCrystal.text = "x" + crystal;
		// Shown chance is crystals / 20, capped at 25; for example, 300 crystals shows 15%, which
		// matches the angle rule used on click.
		chanceGift.text = "Chance: " + ((crystal / 20f > 25f) ? 25f : (crystal / 20f)) + "%";
		// The bar shows at least 4 percent and fills fully at 500 crystals.
		percentSpin.fillAmount = ((crystal < 20) ? 0.04f : ((float)crystal / 500f));
		// Pulsing scale that OnDisable and the click handler kill.
		mTransform.DOScale(new Vector3(0.7f, 0.7f, 0f), 1f).SetLoops(1000, LoopType.Yoyo).SetEase(Ease.InOutQuad);
	}

	private void OnDisable()
	{
		imgCoutSpin.DOKill(true);
		mTransform.DOKill(true);
	}

	public void OnMouseUpAsButton()
	{
		if (numSpin < 1)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_out_of_turn));
			return;
		}
		// Refuses to spin once ship 8 is owned, so the spin is not used up.
		if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(8)) == 1)
		{
			SingletonPopup<DialogConfirm>.Instance.Show("You own Pirate King already!");
			return;
		}
		imgCoutSpin.DOKill(true);
		mTransform.DOKill(true);
		obGift.SetActive(false);
		begin.PlaySound();
		numSpin--;
		PlayerPrefs.SetInt("CoutSpinS8", numSpin);
		int crystal = DecodeData.Get(GAMESTATE.CRYSTAl, 0);
		percentSpin.fillAmount = ((crystal < 20) ? 0.04f : ((float)crystal / 500f));
		coutSpin.text = "x" + numSpin;
		int angle = UnityEngine.Random.Range(0, 360);
		// Only angles 0 to 89 can win, from 90 − 90·crystals/500 upward. With 200 crystals the
		// threshold is 54, so angles 54 to 89 win, 36 of 360 or 10 percent. Below 50 crystals the
		// angle is set to 0 and loses.
		if (angle >= 0 && angle < 90)
		{
			if (crystal < 50)
			{
				angle = 0;
				takeGift = false;
			}
			else if ((float)angle >= 90f - 90f * ((float)crystal / 500f))
			{
				takeGift = true;
			}
			else
			{
				takeGift = false;
			}
		}
		UnityEngine.Debug.Log(takeGift + "------Random Number = " + angle);
		GetComponent<Collider2D>().enabled = false;
		GetComponent<SpriteRenderer>().enabled = false;
		// Turns the wheel 4 or 5 full turns backwards to the chosen angle over 5 s; EndRotate runs
		// on completion.
		circleSpin.DORotate(new Vector3(0f, 0f, angle - 360 * UnityEngine.Random.Range(4, 6)), 5f, RotateMode.FastBeyond360).SetEase(Ease.OutSine).OnComplete(EndRotate);
	}

	private void TakeSpaceship8()
	{
		giftSpinObj.gameObject.SetActive(true);
		giftSpinObj.Show(0, "Pirate King unlocked!");
		// Saves ownership, which the check at the start of the click handler reads.
		DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(8), 1);
	}

	private void AddSpin()
	{
		imgCoutSpin.DOKill(true);
		// A spin costs 3000 gold; without enough gold, confirming the dialog opens the in-app
		// purchase popup.
		if (GoldInapp.Instance.CheckGold(3000))
		{
			GoldInapp.Instance.UpdateGold(-3000, SpendGold.Spin);
			numSpin++;
			PlayerPrefs.SetInt("CoutSpinS8", numSpin);
			coutSpin.text = "x" + numSpin;
			imgCoutSpin.DOScale(1f, 0.5f).SetLoops(2, LoopType.Yoyo);
		}
		else
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), delegate
			{
				SingletonPopup<DialogInapp>.Instance.Show(0);
			});
		}
	}

	private void ChanceCrystal()
	{
	}

	private void SetDefauft()
	{
	}

	public void EndRotate()
	{
		begin.StopSound();
		done.PlaySound();
		// Restores the collider and sprite hidden during the spin so the wheel can be clicked
		// again.
		GetComponent<Collider2D>().enabled = true;
		GetComponent<SpriteRenderer>().enabled = true;
		if (takeGift)
		{
			TakeSpaceship8();
		}
		else
		{
			giftSpinObj.gameObject.SetActive(true);
			giftSpinObj.ShowFailed(1, "Good luck next time!");
		}
	}
}
