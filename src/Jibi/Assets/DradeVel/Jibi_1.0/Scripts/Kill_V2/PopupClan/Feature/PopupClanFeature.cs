/*
 * Drives the clan feature panel. Start wires the tour, boss, donate, edit and expand buttons.
 * OnEnable reads GAMESTATE.clanTourConfig to pick a countdown target and a title, and Update ticks
 * that countdown against TimeGoogle() until it passes zero. When the tour is enabled, opening it
 * shows the waiting popup and requests the top clan tour data; the two Result overloads are that
 * request's error and success callbacks.
 */
using System;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class PopupClanFeature : PopupClan
{
	public Button btnClanTour;
	public Button btnClanBoss;

	public Button btnDonate;
	public Button btnEditClan;
	public Button btnExpandClan;
	public Button btnLeaveClan;

	public GameObject inActiveDonate;
	public GameObject inActiveEdit;
	public GameObject inActiveExpand;

	[Header("ClanTour")]
	public Text txtTitle;
	public Text txtTime;

	private TimeSpan countTime;
	/// <summary>
	/// Countdown target. Inside this class the name Time refers to this DateTime field, so
	/// UnityEngine.Time cannot be reached by its short name here.
	/// </summary>
	private DateTime Time;
	
	/// <summary>
	/// Only OnEnable sets this, when the tour is enabled; Update clears it once the countdown goes
	/// negative and does nothing while it is false.
	/// </summary>
	private bool startCountTime;

	#region MonoBehaviour

	private void Start()
	{
		btnClanTour.onClick.AddListener(ClickClanTour);
		btnClanBoss.onClick.AddListener(ClickClanBoss);

		btnDonate.onClick.AddListener(ClickDonate);
		btnEditClan.onClick.AddListener(ClickEditClan);
		btnExpandClan.onClick.AddListener(ClickExpandClan);
	}

	private void OnEnable()
	{
		// Reset first so a panel re-enabled while the tour is disabled stops counting down.
		startCountTime = false;
			Debug.Log(GAMESTATE.clanTourConfig.enable);
		if (GAMESTATE.clanTourConfig.enable) 
		{

			if (GAMESTATE.clanTourConfig.ontime) 
			{
				Time = ItemManager.ConvertTimestampToUTCtime (GAMESTATE.clanTourConfig.tillEndMs);
				txtTitle.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue ("title_ongoing");
			} else 
			{
				Time = ItemManager.ConvertTimestampToUTCtime(GAMESTATE.clanTourConfig.tillNextMs);
				txtTitle.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_next_tour");
			}
			startCountTime = true;
		} 
		else 
		{
			txtTitle.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue ("msg_coming_soon");
			txtTime.text = string.Empty;
		}
	}

	private void Update()
	{
		if (startCountTime)
		{
			countTime = Time - Singleton<TimeFromToGoogle>.Instance.TimeGoogle ();
			if (countTime.TotalSeconds >= 0)
			{
				// Under a day, 5h 6m 7s shows "05:06:07". From one day up, whole days are
				// prefixed, so 1 day 2h 3m 4s gives "1 " + the title_day text + "02:03:04".
				if (countTime.TotalDays < 1)
				{
					txtTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countTime.Hours, countTime.Minutes, countTime.Seconds);
				}
				else
				{
					txtTime.text = ((int)countTime.TotalDays) + " " + TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("title_day", string.Empty, null) + string.Format("{0:D2}:{1:D2}:{2:D2}", countTime.Hours, countTime.Minutes, countTime.Seconds);
				}
			}
			else
			{
				// Once the target has passed, the text is cleared and counting stops until the
				// next OnEnable.
				txtTime.text = string.Empty;
				startCountTime = false;
			}
		}
	}

	#endregion

	private void ClickClanTour()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

		if (GAMESTATE.clanTourConfig.enable) 
		{
			SingletonPopup<UIWating>.Instance.Show ();
			// The waiting popup shown above is hidden by whichever Result overload the request
			// calls back.
			DungRequestBehaviour.mReadTopClanTour.Request (Result, Result);
		} else 
		{
			SingletonPopup<PopupDetaiClanTour>.Instance.Show ();
		}
    }

	private void ClickClanBoss()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

			Singleton<DungRequestBehaviour>.Instance.InitClanBoss();
	}

	private void ClickDonate()
	{
	}

	private void ClickEditClan()
	{
	}

	private void ClickExpandClan()
	{
	}

	private void ClickLeaveClan()
	{
	}

	/// <summary>
	/// Each InActive method takes true to make its button clickable and hide its overlay, and false
	/// to show the overlay and block the button.
	/// </summary>
	public void InActiveDonate(bool active)
	{
		inActiveDonate.SetActive(!active);
		btnDonate.interactable = active;
	}

	public void InActiveEdit(bool active)
	{
		inActiveEdit.SetActive(!active);
		btnEditClan.interactable = active;
	}

	public void InActiveExpand(bool active)
	{
		inActiveExpand.SetActive(!active);
		btnExpandClan.interactable = active;
	}

	private void Result(string error)
	{
		SingletonPopup<UIWating>.Instance.Hide (error,null, string.Empty);
	}

	private void Result(ReadTopClanTourResponse data)
	{
		// The response is stored before the ClanTour scene load starts.
		GAMESTATE.clanTourInfo = data;
		SingletonPopup<UIWating>.Instance.Hide (null,string.Empty);
		Singleton<WaitScene>.Instance.LoadScene ("ClanTour");
	}
}
