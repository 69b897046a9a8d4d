/*
 * Shows one PvP match from the player's history: players with win or loss marks, the bet and its
 * currency, the play time and a mode label. Show fills every field from a PvPUserHistory record
 * before opening the popup. listUser slot 0 always holds the player and slots 1 to 3 hold opIds in
 * order; each slot's mark comes from data.win, from winIds, or from a fixed layout when winIds is
 * absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiDetailPvPHistory : ABIPlugins.SingletonPopup<UiDetailPvPHistory>
{
	public GameObject gold;
	public GameObject crytal;

	public Text typePvP;
	public Text bet;
	public Text timePlay;
	public Button btnClose;
	public List<DetailUserPvPHistory> listUser = new List<DetailUserPvPHistory>();


	void Start()
	{
		btnClose.onClick.AddListener(Close);
	}

	public void Show(BraroTo.Data.PvPUserHistory data)
	{
		// One-on-one modes fill only two slots; the opponent gets the opposite of the player's
		// result.
		if (data.pvpType == PVPType.PvP1vs1 || data.pvpType == PVPType.PvP1vs1Chat || data.pvpType == PVPType.PvP1vs1Super || data.pvpType == PVPType.PVPArena || data.pvpType == PVPType.PVP1vs1ClanTour || data.pvpType == PVPType.PvP1vs1Clan || data.pvpType == PVPType.PVP1vs1Random)
		{
			listUser[0].Show(data.win, data.id, data.name, data.cp, data.countryCode, data.bestSpaceShip);
			listUser[1].Show(!data.win, data.opIds[0], data.opNames[0], data.opCp[0], data.opCountryCode[0], data.opBestSpaceShip[0]);
		}
		else if (data.pvpType == PVPType.PvP2vs2 || data.pvpType == PVPType.PvP2vs2Super)
		{
			listUser[0].Show(data.win, data.id, data.name, data.cp, data.countryCode, data.bestSpaceShip);

			// In 2v2, opIds holds the three other players; when winIds is present, each one's mark
			// comes from whether its id is in it.
			if (data.win)
			{
				if (data.winIds != null && data.winIds.Count > 0)
				{
				
					for (int i = 1; i < 4; i++)
					{					
						if (data.winIds.Contains(data.opIds[i - 1]))
						{
							listUser[i].Show(true, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
						}
						else
						{
							listUser[i].Show(false, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
						}
					}
				}
				else 
				{
					// Without winIds a won match treats opIds[0] as the teammate: it is marked
					// winner, the other two losers.
					listUser[1].Show(true, data.opIds[0], data.opNames[0], data.opCp[0], data.opCountryCode[0], data.opBestSpaceShip[0]);
					for (int i = 2; i < 4; i++)
					{
						listUser[i].Show(false, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
					}
				}					
			}
			else
			{
				// A lost 2v2 uses winIds only when it lists exactly two ids; otherwise opIds[0]
				// loses with the player while opIds[1] and opIds[2] win.
				if (data.winIds != null && data.winIds.Count == 2)
				{
					for (int i = 1; i < 4; i++)
					{
						if (data.winIds.Contains(data.opIds[i - 1]))
						{
							listUser[i].Show(true, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
						}
						else
						{
							listUser[i].Show(false, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
						}
					}
				}
				else
				{
					listUser[1].Show(false, data.opIds[0], data.opNames[0], data.opCp[0], data.opCountryCode[0], data.opBestSpaceShip[0]);
					listUser[2].Show(true, data.opIds[1], data.opNames[1], data.opCp[1], data.opCountryCode[1], data.opBestSpaceShip[1]);
					listUser[3].Show(true, data.opIds[2], data.opNames[2], data.opCp[2], data.opCountryCode[2], data.opBestSpaceShip[2]);
				}

			}
		}
		else if (data.pvpType == PVPType.PvP1vs3 || data.pvpType == PVPType.PvP1vs3Super || data.pvpType == PVPType.PVP1vs3Random)
		{
			listUser[0].Show(data.win, data.id, data.name, data.cp, data.countryCode, data.bestSpaceShip);

			// When the solo player wins a 1v3, all three opponents are marked as losers.
			if (data.win)
			{

				Debug.Log(data.opIds.Count);
				for (int i = 1; i < 4; i++)
				{
					listUser[i].Show(false, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
				}
			}
			else
			{
				if (data.winIds != null && data.winIds.Count>0)
				{
					for (int i = 1; i < 4; i++)
					{
						if (data.winIds.Contains(data.opIds[i - 1]))
						{
							listUser[i].Show(true, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
						}
						else
						{
							listUser[i].Show(false, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
						}
					}
				}
				else
				{
					// Without winIds a lost 1v3 marks only opIds[0] as winner.
					listUser[1].Show(true, data.opIds[0], data.opNames[0], data.opCp[0], data.opCountryCode[0], data.opBestSpaceShip[0]);
					for (int i = 2; i < 4; i++)
					{
						listUser[i].Show(false, data.opIds[i - 1], data.opNames[i - 1], data.opCp[i - 1], data.opCountryCode[i - 1], data.opBestSpaceShip[i - 1]);
					}
				}
			}
		}
		else
		{
			// An unknown mode fills no player slot but still sets bet, time and label and opens
			// the popup.
			Debug.LogError("outOfRange pvpType");
		}

		if (data.betType == BetType.Crystal)
		{
			crytal.SetActive(true);
			gold.SetActive(false);
		}
		else
		{
			crytal.SetActive(false);
			gold.SetActive(true);
		}
		// "N0" adds group separators and no decimals, e.g. 12500 shows as 12,500 under an English
		// culture.
		bet.text = data.bet.ToString("N0");
		DateTime DateTimePlay = ItemManager.ConvertTimestampToUTCtime(data.timestamp);
		// The pattern puts the year first and uses a 24-hour clock.
		timePlay.text = DateTimePlay.ToString("yyyy/MM/dd HH:mm:ss");
		typePvP.text =	PvPModeToString(data.pvpType);
		Show(null, true, null);
	}

	private string PvPModeToString(PVPType pvpType)
	{
		// Variants of one mode share a label, e.g. every 1vs1 kind prints "1vs1"; a type not in
		// the switch returns this empty string.
		string strPvpType = string.Empty;

		switch (pvpType)
		{
			case PVPType.PvP1vs1:
				strPvpType = "1vs1";
				break;
			case PVPType.PvP1vs1Chat:
				strPvpType = "1vs1";
				break;
			case PVPType.PvP1vs1Super:
				strPvpType = "1vs1";
				break;
			case PVPType.PvP1vs3:
				strPvpType = "1vs3";
				break;
			case PVPType.PvP1vs3Super:
				strPvpType = "1vs3";
				break;
			case PVPType.PvP2vs2:
				strPvpType = "2vs2";
				break;
			case PVPType.PvP2vs2Super:
				strPvpType = "2vs2";
				break;
			case PVPType.PVPArena:
				strPvpType = "Arena";
				break;
			case PVPType.PvP1vs1Clan:
				strPvpType = "1vs1";
				break;
			case PVPType.PVP1vs1Random:
				strPvpType = "1vs1";
				break;
			case PVPType.PVP1vs3Random:
				strPvpType = "1vs3";
				break;
			case PVPType.PVP1vs1ClanTour:
				strPvpType = "1vs1";
				break;
		}

		return strPvpType;
	}
	
	/// <summary>
	/// Wired to the close button in Start; it only hides the popup.
	/// </summary>
	public void Close()
	{
		Hide();
	}
}
