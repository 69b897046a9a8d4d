/*
 * Renders one opponent's in-game PvP status from SetData: padded wave and time labels, a coloured
 * nickname line, a ship icon and life markers. The ship sprite index also feeds
 * CheckSkillPVPEvent, which compares it with the last recorded index to raise skin start or end
 * events.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class PVPPlayerInGame : MonoBehaviour
{
	public ImageChange imgChange;

	public Image shipIcon;

	public GameObject[] lifes;

	public Text wave;

	public Text waveTime;

	public GameObject watingText;

	public Text nickname;

	private int lastShipIndex;

	public OpponentPVPSkinStartEvent OpponentPVPSkinStartEvent;

	public OpponentPVPSkinEndEvent OpponentPVPSkinEndEvent;

	private Transform mTransform;

	private void Awake()
	{
		mTransform = base.transform;
		// Seeds the nickname with the waiting label's text until SetData replaces it.
		if (watingText != null)
		{
			nickname.text = watingText.GetComponent<Text>().text;
		}
	}

	public void SetData(PvPPlayerData playerData, bool isGameStarted)
	{
		// A null player only changes the label once the game has started; otherwise the previous
		// display stays as it was.
		if (playerData == null)
		{
			if (isGameStarted && nickname != null)
			{
				nickname.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_disconnected);
				nickname.color = Color.red;
			}
			return;
		}
		// Pads single digits, so wave 7 shows as "W: 07".
		if (playerData.wave < 10)
		{
			wave.text = "W: " + $"0{playerData.wave}";
		}
		else
		{
			wave.text = "W: " + playerData.wave;
		}
		if (playerData.waveTime < 10)
		{
			waveTime.text = "T: " + $"0{playerData.waveTime}";
		}
		else
		{
			waveTime.text = "T: " + playerData.waveTime;
		}
		if (playerData.isDefeat)
		{
			nickname.color = Color.yellow;
			nickname.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_defeated);
		}
		else
		{
			nickname.color = Color.cyan;
			nickname.text = PvPPlayerProfile.SubStringName(playerData.name);
		}
		// Ship 2 with skill 3 gives index (2-1)*4+3 = 7; skill 0 gives 4.
		int shipIndex = GetShipIndex(playerData.ownedShip, playerData.shipSkill);
		CheckSkillPVPEvent(playerData, shipIndex);
		shipIcon.sprite = imgChange.listSprite[shipIndex];
		// Starts at 1, so lifes[0] is never toggled; with life 3, lifes[1] and lifes[2] are shown.
		for (int i = 1; i < lifes.Length; i++)
		{
			lifes[i].SetActive(i < playerData.life);
		}
		// Applied last so the replay label overrides the defeated or name text set above.
		if (playerData.isReplay)
		{
			nickname.color = Color.green;
			nickname.text = LocalizationManager.Instance.GetLocalizedValue("pvp_button_replay");
		}
	}

	private void CheckSkillPVPEvent(PvPPlayerData playerData, int shipIndex)
	{
		bool skinStarted = false;
		bool skinEnded = false;
		// lastShipIndex is updated only when a start is raised, so each later call with a
		// different index and a skill other than 3 raises another end event.
		if (lastShipIndex != shipIndex)
		{
			if (playerData.ownedShip != 1)
			{
				if (playerData.shipSkill == 3)
				{
					lastShipIndex = shipIndex;
					skinStarted = true;
				}
				else
				{
					skinEnded = true;
				}
			}
			else
			{
				skinEnded = true;
			}
		}
		if (skinStarted)
		{
			if (OpponentPVPSkinStartEvent != null)
			{
				OpponentPVPSkinStartEvent(playerData.ownedShip);
			}
		}
		else if (skinEnded && OpponentPVPSkinEndEvent != null)
		{
			OpponentPVPSkinEndEvent(playerData.ownedShip);
		}
	}

	public int GetShipIndex(int ownedShip, int shipSkill)
	{
		if (shipSkill == 0)
		{
			return (ownedShip - 1) * 4;
		}
		return (ownedShip - 1) * 4 + shipSkill;
	}

	public Vector3 Position()
	{
		return mTransform.position;
	}
}
