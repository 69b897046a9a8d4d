/*
 * Fills a PvP player profile card: text stats, country flag, VIP badge, clan info, ship avatar,
 * and a rank frame, medal and stars derived from PvP points. ClearData runs on Awake to show
 * placeholders and start a cycling avatar or flag coroutine as a loading animation; SetData
 * replaces the placeholders and stops both animations. Each coroutine is kept in a field so that
 * starting it again stops the previous run first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PvPPlayerProfile : MonoBehaviour
{
	public ImageChange rankLayout;

	public ImageChange medal;

	public ImageChange[] stars;

	public ImageChange avata;

	public ImageChange flag;

	public Image flagCountry;

	public Text nickname;

	public Text cp;

	public Text win;

	public Text pvpPoint;

	public Text vip;

	public Text arenaWin;

	public Text arenaRemainHeart;

	public Text txtClanName;

	public Image imgClanAvatar;

	private bool mAvatarAnimateEnable;

	private bool mFlagAnimateEnable;

	private Coroutine mIChangeAvatar;

	private Coroutine mIChangeFlag;

	private void Awake()
	{
		ClearData();
	}

	public virtual void SetData(PvPPlayerData playerData)
	{
		nickname.text = playerData.name;
		cp.text = playerData.cp.ToString("n0");
		win.text = playerData.winPercent + "%";
		pvpPoint.text = playerData.pvpPoint.ToString("n0");
		flagCountry.sprite = FlagManager.Instance.GetCountryFlag(playerData.countryCode);
		// The VIP badge is left untouched in arena mode.
		if (ItemManager.pvpMode != PvPMode.PVPArena)
		{
			if (playerData.vip != 0)
			{
				vip.gameObject.SetActive(value: true);
				vip.text = "VIP " + playerData.vip;
			}
			else
			{
				vip.gameObject.SetActive(value: false);
			}
		}
		if (ItemManager.IsPVPRandomShip())
		{
			// In random-ship mode the real ship is hidden behind avatar 0 unless this is a replay
			// or showing random ships is enabled.
			if (!ItemManager.isReplayPvP && !ItemManager.enableShowRandomShip)
			{
				StopAnimateAvatar();
				ChangeAvatar(0);
			}
			else
			{
				ChangeAvatar(playerData.ownedShip);
			}
		}
		else
		{
			ChangeAvatar(playerData.ownedShip);
		}
		// Must follow ChangeAvatar, which resets the rank frame to image 0.
		ChangeRankLayout(playerData.pvpPoint);
		SetActiveStar(playerData.pvpPoint);
		UpdateMedal(playerData.pvpPoint);
		// Stops the loading coroutines so they no longer overwrite the avatar or flag just set.
		StopAnimateAvatar();
		StopAnimateFlag();
		CheckShowArenaInfo(playerData);
		if (txtClanName != null)
		{
			txtClanName.text = playerData.clanName;
		}
		if (imgClanAvatar != null)
		{
			imgClanAvatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(playerData.clanAvatar, playerData.clanAvatarVip);
		}
	}

	private void CheckShowArenaInfo(PvPPlayerData playerData)
	{
		if (ItemManager.pvpMode != PvPMode.PVPArena)
		{
			return;
		}
		// With no arena values (-1 or 0 hearts), random figures are shown instead: 5 remaining
		// hearts give lowerBound 3 and upperBound 7, so max is 3 to 6 and the win count falls
		// below max, while hearts show 1 to 3 because Random.Range excludes its int maximum.
		if (playerData.arenaRemainHeart == -1 || playerData.arenaRemainHeart == 0)
		{
			PVPArenaControler pVPArenaControler = new PVPArenaControler();
			int remainHeart = pVPArenaControler.GetRemainHeart();
			int lowerBound = Mathf.Max(0, remainHeart - 2);
			int upperBound = Mathf.Clamp(lowerBound + 4, 0, 12);
			int max = Random.Range(lowerBound, upperBound);
			arenaWin.text = Random.Range(0, max).ToString();
			arenaRemainHeart.text = Random.Range(1, 4).ToString();
		}
		else
		{
			arenaWin.text = playerData.arenaWin.ToString();
			arenaRemainHeart.text = playerData.arenaRemainHeart.ToString();
		}
	}

	public static string SubStringName(string name)
	{
		// Keeps at most the first 10 characters.
		if (name.Length > 10)
		{
			name = name.Substring(0, 10);
		}
		return name;
	}

	public void ClearData()
	{
		nickname.text = "...";
		cp.text = "...";
		win.text = "...";
		pvpPoint.text = "...";
		vip.text = "...";
		if (arenaWin != null)
		{
			arenaWin.text = "...";
		}
		if (arenaRemainHeart != null)
		{
			arenaRemainHeart.text = "...";
		}
		ChangeAvatar(0);
		ChangeRankLayout(-1);
		SetActiveStar(0);
		UpdateMedal(0);
		// Arena mode cycles the flag as its placeholder; other modes cycle the avatar.
		if (ItemManager.pvpMode == PvPMode.PVPArena)
		{
			StartAnimateFlag();
		}
		else
		{
			StartAnimateAvatar();
		}
		flagCountry.sprite = FlagManager.Instance.GetCountryFlag("unknown");
	}

	public void StopAnimateAvatar()
	{
		mAvatarAnimateEnable = false;
		if (mIChangeAvatar != null)
		{
			StopCoroutine(mIChangeAvatar);
		}
	}

	public void StopAnimateFlag()
	{
		mFlagAnimateEnable = false;
		if (mIChangeFlag != null)
		{
			StopCoroutine(mIChangeFlag);
		}
	}

	public void StartAnimateAvatar()
	{
		mAvatarAnimateEnable = true;
		if (mIChangeAvatar != null)
		{
			StopCoroutine(mIChangeAvatar);
		}
		mIChangeAvatar = StartCoroutine(IChangeAvatar(0.1f));
	}

	public void StartAnimateFlag()
	{
		mFlagAnimateEnable = true;
		if (mIChangeFlag != null)
		{
			StopCoroutine(mIChangeFlag);
		}
		mIChangeFlag = StartCoroutine(IChangeFlag(0.1f));
	}

	private void UpdateMedal(int pvpPoint)
	{
		int levelPvP = PVPPointCalculator.GetLevelPvP(pvpPoint);
		// Every three levels share one medal; level 5 gives index (5-1)/3 = 1.
		int index = (levelPvP - 1) / 3;
		medal.ChangeImageUI(index);
	}

	private IEnumerator IChangeAvatar(float speed)
	{
		int index = 0;
		while (mAvatarAnimateEnable)
		{
			// Waits before each frame; the loop ends only at the check after the enable flag is
			// cleared, or when the coroutine is stopped.
			yield return new WaitForSeconds(speed);
			avata.ChangeImageUI(index);
			index++;
			// Wraps back to the first sprite after the last.
			if (index == avata.listSprite.Length)
			{
				index = 0;
			}
		}
	}

	private IEnumerator IChangeFlag(float speed)
	{
		int index = 0;
		while (mFlagAnimateEnable)
		{
			yield return new WaitForSeconds(speed);
			flag.ChangeImageUI(index);
			index++;
			if (index == flag.listSprite.Length)
			{
				index = 0;
			}
		}
	}

	private void SetActiveStar(int pvpPoint)
	{
		int levelPvP = PVPPointCalculator.GetLevelPvP(pvpPoint);
		// Stars count 1 to 3 within each group of three levels; level 5 gives (4%3)+1 = 2, so
		// stars 0 and 1 get image 0 and star 2 gets image 1.
		int activeStars = (levelPvP - 1) % 3 + 1;
		for (int i = 0; i < 3; i++)
		{
			stars[i].ChangeImageUI((i >= activeStars) ? 1 : 0);
		}
	}

	private void ChangeRankLayout(int pvpPoint)
	{
		// -1, passed by ClearData, selects the first frame without computing a level.
		if (pvpPoint != -1)
		{
			int levelPvP = PVPPointCalculator.GetLevelPvP(pvpPoint);
			int index = (levelPvP - 1) / 3;
			rankLayout.ChangeImageUI(index);
		}
		else
		{
			rankLayout.ChangeImageUI(0);
		}
	}

	private void ChangeAvatar(int shipIndex)
	{
		int index = 0;
		avata.ChangeImageUI(shipIndex);
		rankLayout.ChangeImageUI(index);
	}
}
