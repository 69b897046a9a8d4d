/*
 * Tracks one timed rental pack at a time. Handle_MiniRentPack picks an offered pack. Action_Rent
 * starts the rental: it saves an expiry timestamp and the pack JSON to PlayerPrefs and raises two
 * DecodeData values at the pack's index. Update then counts down each frame until Out_date sets
 * those values back. After a restart, Start restores a rental in progress when "IS_RENT" is 2.
 * Time is read from TimeFromToGoogle rather than the device clock, and the remaining time and
 * counting flag are static, so every instance shares them.
 */
using System;
using UnityEngine;

public class Rentmanager : MonoBehaviour
{
	public static Rentmanager instance = null;

	public static TimeSpan _time_remaing;

	public DateTime _S_time_remaing;

	public static bool _is_count_time;

	public int a;

	public Mini_RentPack _current_minirent = new Mini_RentPack();

	public LiveOps currentLiveOps = new LiveOps();

	private void Awake()
	{
		// The single instance survives scene loads, so the countdown keeps running between scenes.
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("IS_RENT") == 2)
		{
			// If no timestamp is stored, the default is now, so the remainder is about zero and
			// expires as soon as it goes negative.
			_S_time_remaing = ReadTimestamp("TimeForRent", Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(0.0));
			_time_remaing = _S_time_remaing - Singleton<TimeFromToGoogle>.Instance.Now();
			_current_minirent = JsonUtility.FromJson<Mini_RentPack>(UnityEngine.PlayerPrefs.GetString("INFOR_RENT_PACK"));
			_is_count_time = true;
		}
	}

	private void Update()
	{
		// Copies the remainder truncated to whole seconds, e.g. 59.9 becomes 59, every frame even
		// while counting is off.
		a = (int)_time_remaing.TotalSeconds;
		if (!_is_count_time)
		{
			return;
		}
		// Once the remainder goes below zero, Out_date runs only once, because it clears
		// _is_count_time.
		if (_time_remaing.TotalSeconds >= 0.0)
		{
			_time_remaing = _S_time_remaing - Singleton<TimeFromToGoogle>.Instance.Now();
		}
		else
		{
			Out_date();
		}
	}

	public void Handle_MiniRentPack(Mini_RentPack _minirentpack)
	{
		// A pack is offered only when it has a reference and that reference is not already marked
		// 1, which Action_Rent sets when renting.
		if (!(_minirentpack._reference == string.Empty) && UnityEngine.PlayerPrefs.GetInt(_minirentpack._reference) != 1)
		{
			GAMESTATE._has_rentpack = 1;
			_current_minirent = _minirentpack;
		}
	}

	public void Action_Rent(int TimeForRent)
	{
		UnityEngine.Debug.Log("rent");
		// Example: TimeForRent 3600 sets the expiry one hour ahead, and the stored binary form
		// lets Start rebuild it.
		_S_time_remaing = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(TimeForRent);
		WriteTimestamp("TimeForRent", _S_time_remaing);
		_time_remaing = _S_time_remaing - Singleton<TimeFromToGoogle>.Instance.Now();
		string value = JsonUtility.ToJson(_current_minirent);
		UnityEngine.PlayerPrefs.SetString("INFOR_RENT_PACK", value);
		UnityEngine.PlayerPrefs.SetInt("IS_RENT", 2);
		UnityEngine.PlayerPrefs.SetInt(_current_minirent._reference, 1);
		DecodeData.Set(GAMESTATE.LIMIT_POWER + _current_minirent.index, 3);
		DecodeData.Set(GAMESTATE.POWER_UP_SHIP + _current_minirent.index, 7);
		_is_count_time = true;
		GAMESTATE._has_rentpack = 0;
	}

	public void Out_date()
	{
		UnityEngine.Debug.Log("Out_Date");
		UnityEngine.PlayerPrefs.SetInt(_current_minirent._reference, 0);
		DecodeData.Set(GAMESTATE.LIMIT_POWER + _current_minirent.index, 0);
		DecodeData.Set(GAMESTATE.POWER_UP_SHIP + _current_minirent.index, 0);
		_is_count_time = false;
		UnityEngine.PlayerPrefs.SetInt("IS_RENT", 0);
		// From here _current_minirent is null, so Action_Rent needs a new pack from
		// Handle_MiniRentPack first.
		_current_minirent = null;
		if (ItemManager.isInUpgrade)
		{
			Singleton<IconPickUpgrade>.Instance.uiRentGun.SetActive(false);
		}
	}

	private DateTime ReadTimestamp(string key, DateTime defaultValue)
	{
		// A stored "0" or a missing key means no timestamp was saved.
		if (Convert.ToInt64(UnityEngine.PlayerPrefs.GetString(key, "0")) == 0)
		{
			return defaultValue;
		}
		return DateTime.FromBinary(Convert.ToInt64(UnityEngine.PlayerPrefs.GetString(key, "0")));
	}

	private void WriteTimestamp(string key, DateTime time)
	{
		UnityEngine.PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}

	public void HandleLiveOps(LiveOps liveops)
	{
		if (!(UnityEngine.PlayerPrefs.GetInt(liveops.referenceShip) == 0) && UnityEngine.PlayerPrefs.GetInt(liveops.reference) != 1)
		{
			GAMESTATE.hasLiveOps = 1;
			currentLiveOps = liveops;
		}
	}
}
