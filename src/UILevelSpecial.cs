/*
 * A pre-level popup for a special mission. It shows the required ship on one page and the required
 * skins on a second page, together with the mission reward. It also lets the player toggle five
 * consumable boosts before starting. The boost state lives in ItemManager static fields. Selecting
 * a boost sets its flag and takes one from its count, and deselecting gives it back. ClickClose
 * gives back any boost still selected, while ClickStart keeps them spent and loads the level. VIP
 * tiers above fixed thresholds let a boost be selected without spending it. Start reads
 * currentLevel, so it relies on Show(level) having set it first.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Localization;

public class UILevelSpecial : SingletonPopup<UILevelSpecial>
{
	/// <summary>
	/// Bomb-type picker. ClickBomb toggles it when the thunder bomb is unlocked, and
	/// SelectUniqueBomb closes it after a choice.
	/// </summary>
	public GameObject panelUniqueItem;
	/// <summary>
	/// iconBomb displays sprBomb[index] for the chosen bomb type, where index is 0 or 1 from
	/// SelectUniqueBomb.
	/// </summary>
	public Image iconBomb;
	public Sprite[] sprBomb;
	public Button btnStart;
	public Button btnBullet;
	public Button btnSuper;
	public Button btnHealth;
	public Button btnBomb;
	public Button btnShield;
	public Text txtBullet;
	public Text txtSuper;
	public Text txtHealth;
	public Text txtBomb;
	public Text txtShield;
	/// <summary>
	/// Image components of the five boost buttons, cached in Start. Their sprite switches between
	/// sprSelect and sprUnSelect to mark selection.
	/// </summary>
	private Image imgBullet;
	private Image imgSuper;
	private Image imgHealth;
	private Image imgBomb;
	private Image imgShield;
	public Text txtTitle;
	public Button btnClose;
	public Sprite sprSelect;
	public Sprite sprUnSelect;
	/// <summary>
	/// Active while the required ship or skin is not owned. ClickStart checks it to choose between
	/// starting the level and sending the player to the Upgrade scene.
	/// </summary>
	public GameObject disableShip;
	public Image imgShip;
	public Image imgRequireShip;
	/// <summary>
	/// Indexed by level - 1, so it needs an entry for every level passed to Show.
	/// </summary>
	public Sprite[] sprShip;
	public Button btnNextQuest;
	public Button btnBackQuest;
	/// <summary>
	/// Two pages of the popup. ClickStart reads skinQuest's active state to decide whether the run
	/// uses skin mode.
	/// </summary>
	public GameObject shipQuest;
	public GameObject skinQuest;
	[Header("Require Skin")]
	public Image imgSkin1;
	public Image imgSkin2;
	public Image imgSkin3;
	public GameObject objRequireSkin1;
	public GameObject objRequireSkin2;
	public GameObject objRequireSkin3;
	/// <summary>
	/// CheckSkinShip reads indices up to 21, so this array needs at least 22 sprites.
	/// </summary>
	public Sprite[] sprSkinShip;
	[Header("Reward Ship")]
	public Image iconItem;
	public Text txtItem;
	public Sprite sprGold;
	public Sprite sprCrystal;
	public Sprite sprNormalChest;
	public Sprite sprEpicChest;
	[Header("Reward Skin")]
	public Image iconItemSkin;
	public Text txtItemSkin;

	/// <summary>
	/// Amount text for a first clear of the ship mission, indexed by level - 1. It is paired with
	/// the icon from CheckRewardLevel, so level 4 shows a normal chest with "x1".
	/// </summary>
	private string[] rewardList = new string[]
    {
		"2,000",
		"3,000",
		"4,000",
		"x1",
		"x1",
		"x2",
		"x2",
		"x1",
		"x3",
		"x2"
    };

	/// <summary>
	/// Amount text shown once the ship mission is passed, always with the gold icon. For example, a
	/// replay of level 3 shows gold "270".
	/// </summary>
	private string[] rewardList2 = new string[]
	{
		"150",
		"210",
		"270",
		"330",
		"390",
		"450",
		"510",
		"540",
		"570",
		"600"
	};

	/// <summary>
	/// First-clear amounts for the skin mission, paired with CheckRewardSkinLevel's icon. Level 1
	/// shows gold "3,000".
	/// </summary>
	private string[] rewardListSkin = new string[]
	{
		"3,000",
		"4,000",
		"x1",
		"x1",
		"x2",
		"x2",
		"x1",
		"x3",
		"x2",
		"x3"
	};

	/// <summary>
	/// Amounts shown for the skin mission after it is passed, always next to the gold icon.
	/// </summary>
	private string[] rewardListSkin2 = new string[]
	{
		"220",
		"310",
		"400",
		"490",
		"580",
		"670",
		"760",
		"810",
		"850",
		"900"
	};

	/// <summary>
	/// 1-based mission level set by Show. Every array here is read at currentLevel - 1.
	/// </summary>
	int currentLevel;
	/// <summary>
	/// Gold prices for buying a boost when the player has none. SelectUniqueBomb multiplies
	/// costBomb by the bomb type.
	/// </summary>
	int costBullet = 1000;
	int costSuper = 2000;
	int costHealth = 5000;
	int costBomb = 4000;
	int costShield = 3000;

    /// <summary>
    /// Wires the button listeners and caches the button images. It then builds the title from the
    /// localized mission text and the level number.
    /// </summary>
    private void Start() {
        btnClose.onClick.AddListener(()=>{
			ClickClose();
		});
		btnBullet.onClick.AddListener(() => {
			ClickBullet();
		});
		btnSuper.onClick.AddListener(() => {
			ClickSuper();
		});
		btnHealth.onClick.AddListener(() => {
			ClickHealth();
		});
		btnBomb.onClick.AddListener(() => {
			ClickBomb();
		});
		btnShield.onClick.AddListener(() => {
			ClickShield();
		});
		btnStart.onClick.AddListener(() => {
			ClickStart();
		});
		btnNextQuest.onClick.AddListener(() => {
			ClickNextQuest();
		});
		btnBackQuest.onClick.AddListener(() => {
			ClickBackQuest();
		});
		imgBullet = btnBullet.GetComponent<Image>();
		imgSuper = btnSuper.GetComponent<Image>();
		imgHealth = btnHealth.GetComponent<Image>();
		imgBomb = btnBomb.GetComponent<Image>();
		imgShield = btnShield.GetComponent<Image>();
		txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_mission, "S") + currentLevel.ToString();
		// If this level's ship mission is already passed, the popup opens directly on the skin
		// page. ClickNextQuest also plays the click sound here.
		if (ItemManager.Instance.GetPassLevelSpecial(currentLevel) == 1) {
			ClickNextQuest();
		}
		// Cleared here so that only a start from the skin page in ClickStart turns skin mode on.
		ItemManager.isSpecialSkin = false;
		CheckSkinShip();
		UpdateValueItem();
    }

    /// <summary>
    /// Fills the required-skin slots for the current level. Level 1 shows three skins, levels 2–9
    /// show two and hide slot 3, and level 10 shows one and hides slots 2 and 3. A level outside
    /// 1–10 matches no case but still indexes sprShip.
    /// </summary>
    private void CheckSkinShip()
    {
		switch (currentLevel) {
		case 1:
			imgSkin1.sprite = sprSkinShip[0];
			imgSkin2.sprite = sprSkinShip[1];
			imgSkin3.sprite = sprSkinShip[2];
			break;
		case 2:
			imgSkin1.sprite = sprSkinShip[3];
			imgSkin2.sprite = sprSkinShip[4];
			objRequireSkin3.SetActive(false);
			break;
		case 3:
			imgSkin1.sprite = sprSkinShip[6];
			imgSkin2.sprite = sprSkinShip[7];
			objRequireSkin3.SetActive(false);
			break;
		case 4:
			imgSkin1.sprite = sprSkinShip[9];
			imgSkin2.sprite = sprSkinShip[10];
			objRequireSkin3.SetActive(false);
			break;
		case 5:
			imgSkin1.sprite = sprSkinShip[11];
			imgSkin2.sprite = sprSkinShip[12];
			objRequireSkin3.SetActive(false);
			break;
		case 6:
			imgSkin1.sprite = sprSkinShip[13];
			imgSkin2.sprite = sprSkinShip[14];
			objRequireSkin3.SetActive(false);
			break;
		case 7:
			imgSkin1.sprite = sprSkinShip[15];
			imgSkin2.sprite = sprSkinShip[16];
			objRequireSkin3.SetActive(false);
			break;
		case 8:
            imgSkin1.sprite = sprSkinShip[17];
            imgSkin2.sprite = sprSkinShip[18];
			objRequireSkin3.SetActive(false);
			break;
		case 9:
            imgSkin1.sprite = sprSkinShip[19];
            imgSkin2.sprite = sprSkinShip[20];
			objRequireSkin3.SetActive(false);
			break;
		case 10:
            imgSkin1.sprite = sprSkinShip[21];
			objRequireSkin2.SetActive(false);
			objRequireSkin3.SetActive(false);
			break;
		}
		imgSkin1.SetNativeSize();
		imgSkin2.SetNativeSize();
		imgSkin3.SetNativeSize();
		// Same ship sprite that Show already set, resized again here.
		imgShip.sprite = sprShip[currentLevel - 1];
		imgShip.SetNativeSize();
	}


    /// <summary>
    /// Switches to the skin page and loads its title and reward. It then scans skins 3 down to 1
    /// for the highest owned one. The first hit is stored as "SkinActive"+level, ItemManager is
    /// refreshed, and the ship lock is cleared. If no skin is owned, disableShip stays active. For
    /// example, at level 2 with skins 1 and 2 owned, i=3 misses, then i=2 hits, so SkinActive2
    /// becomes 2.
    /// </summary>
    private void ClickNextQuest()
    {
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		skinQuest.SetActive(true);
		shipQuest.SetActive(false);
		btnBackQuest.gameObject.SetActive(true);
		btnNextQuest.gameObject.SetActive(false);
		txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_mission, "SS") + currentLevel.ToString();
		CheckRewardSkinLevel(currentLevel);
		for (int i = 3; i >= 1; i--) {
			if (DecodeData.Get(GAMESTATE.SKIN + currentLevel + i, 0) == 0) {
				disableShip.SetActive(true);
				continue;
			} else {
				
				PlayerPrefs.SetInt("SkinActive" + currentLevel, i);
				ItemManager.Instance.UpdateData();
				disableShip.SetActive(false);
				break;
			}
		}
    }

    /// <summary>
    /// Returns to the ship page and recomputes the ship lock from scratch. disableShip is cleared
    /// first because the skin page may have set it.
    /// </summary>
    private void ClickBackQuest()
    {
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		skinQuest.SetActive(false);
		shipQuest.SetActive(true);
		btnBackQuest.gameObject.SetActive(false);
		btnNextQuest.gameObject.SetActive(true);
		disableShip.SetActive(false);
		// The level-9 branch performs the same ownership lookup as the general branch, with 9 as
		// the argument.
		if (currentLevel == 9)
		{
			if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(9), 0) == 0)
			{
				disableShip.SetActive(true);
			}
		}
		else if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(currentLevel), 0) == 0)
		{
			disableShip.SetActive(true);
		}
		txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_mission, "S") + currentLevel.ToString();
    }

    /// <summary>
    /// Refreshes the boost counters. A VIP level above 6 makes bomb unlimited, above 7 shield,
    /// above 8 super, and above 9 health. Unlimited boosts show an infinity sign at size 60, and
    /// the bullet boost is always shown as a count.
    /// </summary>
    private void UpdateValueItem()
    {
		string mark = "\u221e";
		if (ItemManager.vip > 6) {
			txtBomb.text = mark;
			txtBomb.fontSize = 60;
            txtBomb.resizeTextMaxSize = 60;
		} else {
			txtBomb.text = "X" + ItemManager.numBoom;
		}
		if (ItemManager.vip > 7) {
			txtShield.text = mark;
			txtShield.fontSize = 60;
            txtShield.resizeTextMaxSize = 60;
		} else {
			txtShield.text = "X" + ItemManager.numShield;
		}
		if (ItemManager.vip > 8) {
			txtSuper.text = mark;
			txtSuper.fontSize = 60;
            txtSuper.resizeTextMaxSize = 60;
		} else {
			txtSuper.text = "X" + ItemManager.numSuper;
		}
		if (ItemManager.vip > 9) {
			txtHealth.text = mark;
			txtHealth.fontSize = 60;
            txtHealth.resizeTextMaxSize = 60;
		} else {
			txtHealth.text = "X" + ItemManager.numLife;
		}
		txtBullet.text = "X" + ItemManager.numPower;
    }

    /// <summary>
    /// Entry point for opening the popup. It records the level, sets the ship images and marks the
    /// ship as locked if it is not owned. It fills the reward and then opens the popup through the
    /// base Show.
    /// </summary>
    public void Show(int level)
    {
		currentLevel = level;
		imgShip.sprite = sprShip[level - 1];
		imgShip.SetNativeSize();
		imgRequireShip.sprite = sprShip[level - 1];
		imgRequireShip.SetNativeSize();
		if (level == 9)
		{
			if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(9), 0) == 0)
			{
				disableShip.SetActive(true);
			}
		}
		else if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(currentLevel), 0) == 0)
		{
			disableShip.SetActive(true);
		}
		CheckRewardLevel(level);
		Show();
    }

    /// <summary>
    /// Before the ship mission is passed, the icon depends on the level and the text comes from
    /// rewardList. After it is passed, the icon is gold and the text comes from rewardList2. For
    /// example, level 8 shows an epic chest with "x1" before clearing and gold "540" after.
    /// </summary>
    private void CheckRewardLevel(int level)
    {
		if (ItemManager.Instance.GetPassLevelSpecial(level) == 0) {
			switch (level) {
			case 1:
				iconItem.sprite = sprGold;
				break;
			case 2:
				iconItem.sprite = sprGold;
				break;
			case 3:
				iconItem.sprite = sprGold;
				break;
			case 4:
				iconItem.sprite = sprNormalChest;
				break;
			case 5:
				iconItem.sprite = sprCrystal;
				break;
			case 6:
				iconItem.sprite = sprNormalChest;
				break;
			case 7:
				iconItem.sprite = sprCrystal;
				break;
			case 8:
				iconItem.sprite = sprEpicChest;
				break;
			case 9:
				iconItem.sprite = sprCrystal;
				break;
			case 10:
				iconItem.sprite = sprEpicChest;
				break;
			}
		} else {
			iconItem.sprite = sprGold;
		}
		iconItem.SetNativeSize();
		if (ItemManager.Instance.GetPassLevelSpecial(level) == 0) {
			txtItem.text = rewardList[level - 1];
		} else {
			txtItem.text = rewardList2[level - 1];
		}
    }

    /// <summary>
    /// Skin-page counterpart of CheckRewardLevel, keyed on GetPassSkinSpecial. For example, level
    /// 10 shows an epic chest with "x3" before clearing and gold "900" after.
    /// </summary>
    private void CheckRewardSkinLevel(int level)
    {
		Debug.Log("A");
		if (ItemManager.Instance.GetPassSkinSpecial(level) == 0) {
			switch (level) {
			case 1:
				iconItemSkin.sprite = sprGold;
				break;
			case 2:
				iconItemSkin.sprite = sprGold;
				break;
			case 3:
				iconItemSkin.sprite = sprNormalChest;
				break;
			case 4:
				iconItemSkin.sprite = sprCrystal;
				break;
			case 5:
				iconItemSkin.sprite = sprNormalChest;
				break;
			case 6:
				iconItemSkin.sprite = sprCrystal;
				break;
			case 7:
				iconItemSkin.sprite = sprEpicChest;
				break;
			case 8:
				iconItemSkin.sprite = sprCrystal;
				break;
			case 9:
				iconItemSkin.sprite = sprEpicChest;
				break;
			case 10:
				iconItemSkin.sprite = sprEpicChest;
				break;
			}
		} else {
			iconItemSkin.sprite = sprGold;
		}
		iconItemSkin.SetNativeSize();
		if (ItemManager.Instance.GetPassSkinSpecial(level) == 0) {
			txtItemSkin.text = rewardListSkin[level - 1];
		} else {
			txtItemSkin.text = rewardListSkin2[level - 1];
		}
    }

    /// <summary>
    /// Gives back one of each boost still selected: the flag is turned off, the count goes up by
    /// one and the count is saved. During gameplay (UIGameplay present), the give-back runs after
    /// the hide animation and then loads Home. Otherwise it runs at once and the popup simply
    /// hides.
    /// </summary>
    private void ClickClose()
    {
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (UIGameplay.instance != null) {
			Hide(()=>{
				if (ItemManager.life) {
					ItemManager.life = !ItemManager.life;
					ItemManager.numLife++;
					ItemManager.Instance.UpdateNumLife();
				}
				if (ItemManager.powerUp) {
					ItemManager.powerUp = !ItemManager.powerUp;
					ItemManager.numPower++;
					ItemManager.Instance.UpdateNumPower();
				}
				if (ItemManager.superPower) {
					ItemManager.superPower = !ItemManager.superPower;
					ItemManager.numSuper++;
					ItemManager.Instance.UpdateNumSuper();
				}
				if (ItemManager.activeBoom) {
					ItemManager.activeBoom = !ItemManager.activeBoom;
					ItemManager.numBoom++;
					ItemManager.Instance.UpdateNumBoom();
				}
				if (ItemManager.activeInvi) {
					ItemManager.activeInvi = !ItemManager.activeInvi;
					ItemManager.numShield++;
					ItemManager.Instance.UpdateNumShield();
				}
				WaitScene.Instance.LoadScene("Home");
			});
		} else {
			if (ItemManager.life) {
				ItemManager.life = !ItemManager.life;
				ItemManager.numLife++;
				ItemManager.Instance.UpdateNumLife();
			}
			if (ItemManager.powerUp) {
				ItemManager.powerUp = !ItemManager.powerUp;
				ItemManager.numPower++;
				ItemManager.Instance.UpdateNumPower();
			}
			if (ItemManager.superPower) {
				ItemManager.superPower = !ItemManager.superPower;
				ItemManager.numSuper++;
				ItemManager.Instance.UpdateNumSuper();
			}
			if (ItemManager.activeBoom) {
				ItemManager.activeBoom = !ItemManager.activeBoom;
				ItemManager.numBoom++;
				ItemManager.Instance.UpdateNumBoom();
			}
			if (ItemManager.activeInvi) {
				ItemManager.activeInvi = !ItemManager.activeInvi;
				ItemManager.numShield++;
				ItemManager.Instance.UpdateNumShield();
			}
			Hide();
		}
    }

    /// <summary>
    /// Three-way toggle. A selected bullet is given back, an unselected one is spent if any remain,
    /// and otherwise the buy dialog opens. For example, numPower 2 becomes 1 on select and 2 again
    /// on deselect. A bought boost sets the flag without changing the count.
    /// </summary>
    private void ClickBullet()
    {
		// Reset first so the button only shows as selected when a branch below selects it. In the
		// buy branch it stays unselected until the purchase succeeds.
		imgBullet.sprite = sprUnSelect;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (ItemManager.powerUp) {
			ItemManager.powerUp = !ItemManager.powerUp;
			imgBullet.sprite = sprUnSelect;
			ItemManager.numPower++;
		} else if (ItemManager.numPower > 0) {
			ItemManager.powerUp = !ItemManager.powerUp;
			imgBullet.sprite = sprSelect;
			ItemManager.numPower--;
		} else {
			UIDialogBuyItem.Instance.Show(0, costBullet, () => {
				if (GoldInapp.Instance.CheckGold(costBullet)) {
					GoldInapp.Instance.UpdateGold(-costBullet, SpendGold.ItemInGame);
					AnalysticManager.Instance.CustomItem("Bullet", string.Empty);
					ItemManager.powerUp = true;
					imgBullet.sprite = sprSelect;
				} else {
					DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () => {
						DialogInapp.Instance.Show(0);
					});
				}
			});
		}
		// Runs before the buy callback can fire, so it saves and displays the count as it was
		// before any purchase.
		ItemManager.Instance.UpdateNumPower();
		txtBullet.text = string.Format("x{0}", ItemManager.numPower);
    }

    /// <summary>
    /// Same toggle as ClickBullet. A VIP level above 8 allows selection with a zero count and skips
    /// the deduction. The label then shows infinity.
    /// </summary>
    private void ClickSuper()
    {
		imgSuper.sprite = sprUnSelect;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (ItemManager.superPower) {
			ItemManager.superPower = !ItemManager.superPower;
			imgSuper.sprite = sprUnSelect;
			ItemManager.numSuper++;
		} else if (ItemManager.numSuper > 0 || ItemManager.vip > 8) {
			ItemManager.superPower = !ItemManager.superPower;
			imgSuper.sprite = sprSelect;
			if (ItemManager.vip < 9) {
				ItemManager.numSuper--;
			}
		} else {
			UIDialogBuyItem.Instance.Show(1, costSuper, () => {
				if (GoldInapp.Instance.CheckGold(costSuper)) {
					GoldInapp.Instance.UpdateGold(-costSuper, SpendGold.ItemInGame);
					AnalysticManager.Instance.CustomItem("Super", string.Empty);
					ItemManager.superPower = true;
					imgSuper.sprite = sprSelect;
				} else {
					DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () => {
						DialogInapp.Instance.Show(0);
					});
				}
			});
		}
		ItemManager.Instance.UpdateNumSuper();
		if (ItemManager.vip > 8) {
			txtSuper.text = "\u221e";
		} else {
			txtSuper.text = string.Format("x{0}", ItemManager.numSuper);
		}
    }

    /// <summary>
    /// Same toggle pattern. A VIP level above 9 makes health free to select, and the label shows
    /// infinity.
    /// </summary>
    private void ClickHealth()
    {
		imgHealth.sprite = sprUnSelect;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (ItemManager.life) {
			ItemManager.life = !ItemManager.life;
			imgHealth.sprite = sprUnSelect;
			ItemManager.numLife++;
		} else if (ItemManager.numLife > 0 || ItemManager.vip > 9) {
			ItemManager.life = !ItemManager.life;
			imgHealth.sprite = sprSelect;
			if (ItemManager.vip < 10) {
				ItemManager.numLife--;
			}
		} else {
			UIDialogBuyItem.Instance.Show(2, costHealth, () => {
				if (GoldInapp.Instance.CheckGold(costHealth)) {
					AnalysticManager.Instance.CustomItem("Health", string.Empty);
					GoldInapp.Instance.UpdateGold(-costHealth, SpendGold.ItemInGame);
					ItemManager.life = true;
					imgHealth.sprite = sprSelect;
				} else {
					DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () => {
						DialogInapp.Instance.Show(0);
					});
				}
			});

		}
		ItemManager.Instance.UpdateNumLife();
		if (ItemManager.vip > 9) {
			txtHealth.text = "\u221e";
		} else {
			txtHealth.text = string.Format("x{0}", ItemManager.numLife);
		}
    }

    /// <summary>
    /// Has two modes, chosen by the saved ITEM_BOMB_THUNDER value. When it is 1, a click only
    /// deselects an active bomb and toggles the type picker, and selection happens in
    /// SelectUniqueBomb. Otherwise the bomb behaves like the other boosts, with the VIP threshold
    /// above 6 and the type fixed to 0.
    /// </summary>
    private void ClickBomb()
    {
		imgBomb.sprite = sprUnSelect;
		if (DecodeData.Get(GAMESTATE.ITEM_BOMB_THUNDER, 0) == 1) {
			if (ItemManager.activeBoom) {
				ItemManager.activeBoom = false;
				imgBomb.sprite = sprUnSelect;
				if (ItemManager.typeActiveBomb == 0) {
					// A type-0 bomb is only given back when the saved VIP level is 6 or less,
					// because higher VIP selected it without deducting. A thunder bomb always
					// costs bombs, so it gives back typeActiveBomb + 1, which is 2.
					if (DecodeData.Get(GAMESTATE.VIP, 0) <= 6) {
						ItemManager.numBoom += (ItemManager.typeActiveBomb + 1);
					}
				} else {
					ItemManager.numBoom += (ItemManager.typeActiveBomb + 1);
				}
			}
			ItemManager.Instance.UpdateNumBoom();
			if (!panelUniqueItem.activeInHierarchy) {
				panelUniqueItem.SetActive(true);
			} else {
				panelUniqueItem.SetActive(false);
			}
		} else {
			if (ItemManager.activeBoom) {
				ItemManager.activeBoom = !ItemManager.activeBoom;
				imgBomb.sprite = sprUnSelect;
				if (DecodeData.Get(GAMESTATE.VIP, 0) <= 6) {
					ItemManager.numBoom++;
				}
			}
			else if (ItemManager.numBoom > 0 || ItemManager.vip > 6) {
				ItemManager.activeBoom = !ItemManager.activeBoom;
				imgBomb.sprite = sprSelect;
				ItemManager.typeActiveBomb = 0;
				if (ItemManager.vip <= 6) {
					ItemManager.numBoom--;
				}
			} else {
				UIDialogBuyItem.Instance.Show(3, costBomb, () => {
					if (GoldInapp.Instance.CheckGold(costBomb)) {
						AnalysticManager.Instance.CustomItem("Bomb", string.Empty);
						GoldInapp.Instance.UpdateGold(-costBomb, SpendGold.ItemInGame);
						imgBomb.sprite = sprSelect;
						ItemManager.activeBoom = true;
						ItemManager.typeActiveBomb = 0;
					} else {
						DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () => {
							DialogInapp.Instance.Show(0);
						});
					}
				});
			}
		}
		// For a VIP level above 6, a normal bomb shows infinity at size 40. A thunder bomb still
		// consumes bombs, so it shows the count at size 25.
		string mark = "\u221e";
		if (ItemManager.vip > 6) {
			if (ItemManager.typeActiveBomb == 0) {
				txtBomb.text = mark;
				txtBomb.fontSize = 40;
			} else {
				txtBomb.fontSize = 25;
				txtBomb.text = "X" + ItemManager.numBoom;
			}
		} else {
			txtBomb.text = "X" + ItemManager.numBoom;
		}
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
    }

    /// <summary>
    /// Same toggle pattern with a VIP threshold above 7. The purchase price is the literal 3000.
    /// </summary>
    private void ClickShield()
    {
		imgShield.sprite = sprUnSelect;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (ItemManager.activeInvi) {
			ItemManager.activeInvi = !ItemManager.activeInvi;
			imgShield.sprite = sprUnSelect;
			ItemManager.numShield++;
		} else if (ItemManager.numShield > 0 || ItemManager.vip > 7) {
			ItemManager.activeInvi = !ItemManager.activeInvi;
			imgShield.sprite = sprSelect;
			if (ItemManager.vip < 8) {
				ItemManager.numShield--;
			}
		} else {
			UIDialogBuyItem.Instance.Show(4, 3000, () => {
				if (GoldInapp.Instance.CheckGold(3000)) {
					AnalysticManager.Instance.CustomItem("Shield", string.Empty);
					GoldInapp.Instance.UpdateGold(-3000, SpendGold.ItemInGame);
					ItemManager.activeInvi = true;
					imgShield.sprite = sprSelect;
				} else {
					DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () => {
						DialogInapp.Instance.Show(0);
					});
				}
			});
		}
		ItemManager.Instance.UpdateNumShield();
		if (ItemManager.vip > 7) {
			txtShield.text = "\u221e";
		} else {
			txtShield.text = string.Format("x{0}", ItemManager.numShield);
		}
    }

    /// <summary>
    /// Starts only when the ship or skin is owned. It sets special mode, the level and, on the skin
    /// page, skin mode, then loads the Loading scene after hiding. Otherwise a confirm dialog can
    /// send the player to Upgrade with this level's ship recommended. Neither path gives back
    /// selected boosts.
    /// </summary>
    private void ClickStart()
    {
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		if (!disableShip.activeInHierarchy) {
			ItemManager.isSpecialMode = true;
			ItemManager.levelSpecial = currentLevel;
			if (skinQuest.activeInHierarchy) {
				ItemManager.isSpecialSkin = true;
			}
			Hide(()=>{
				GameManager.relifeInlevel = false;
				WaitScene.Instance.LoadScene("Loading");
			});
		} else {
			DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_must_have_ship), () => {
				ItemManager.shipRecommend = currentLevel;
				Hide(()=>{
					WaitScene.Instance.LoadScene("Upgrade");
				});
			});
		}
    }

	/// <summary>
	/// Picks a bomb type: 0 is normal and 1 is thunder. Thunder needs the saved unlock and costs
	/// two bombs or double gold, so finalCost for index 1 is 4000 × 2 = 8000.
	/// </summary>
	public void SelectUniqueBomb(int index)
	{
		if (index == 1 && DecodeData.Get(GAMESTATE.ITEM_BOMB_THUNDER, 0) == 0) {
			return;
		}
		int finalCost = costBomb * (index + 1);
		// If a bomb is already active, this click deselects it and gives back index + 1 bombs,
		// based on the clicked index. VIP levels above 6 are exempt from the give-back.
		if (ItemManager.activeBoom) {
			ItemManager.activeBoom = false;
			imgBomb.sprite = sprUnSelect;
			if (ItemManager.vip <= 6) {
				ItemManager.numBoom += index + 1;
			}
		} else {
			if (index == 0 && (ItemManager.numBoom > 0 || ItemManager.vip > 6)) {
				ItemManager.activeBoom = true;
				imgBomb.sprite = sprSelect;
				iconBomb.sprite = sprBomb[index];
				ItemManager.typeActiveBomb = index;
				if (ItemManager.vip <= 6) {
					ItemManager.numBoom--;
				}
				panelUniqueItem.SetActive(false);
			} else {
				// Thunder has no VIP exemption and needs at least two bombs in stock.
				if (index == 1 && ItemManager.numBoom >= 2) {
					ItemManager.activeBoom = true;
					imgBomb.sprite = sprSelect;
					iconBomb.sprite = sprBomb[index];
					ItemManager.typeActiveBomb = index;
					ItemManager.numBoom -= 2;
					panelUniqueItem.SetActive(false);
				} else {
					// Reached when a normal bomb has no stock and no VIP, or when thunder has
					// fewer than two bombs. A successful purchase activates the bomb without
					// changing numBoom.
					UIDialogBuyItem.Instance.Show(3, finalCost, () => {
						if (GoldInapp.Instance.CheckGold(finalCost)) {
							AnalysticManager.Instance.CustomItem("Bomb", string.Empty);
							GoldInapp.Instance.UpdateGold(-finalCost, SpendGold.ItemInGame);
							imgBomb.sprite = sprSelect;
							iconBomb.sprite = sprBomb[index];
							ItemManager.activeBoom = true;
							ItemManager.typeActiveBomb = index;
							panelUniqueItem.SetActive(false);
						} else {
							DialogConfirm.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () => {
								DialogInapp.Instance.Show(0);
							});
						}
					}, null, index);
				}
			}
		}
		// Saves the bomb count and refreshes the label with the same VIP and type rule as
		// ClickBomb.
		ItemManager.Instance.UpdateNumBoom();
		string mark = "\u221e";
		if (ItemManager.vip > 6) {
			if (ItemManager.typeActiveBomb == 0) {
				txtBomb.text = mark;
				txtBomb.fontSize = 40;
			} else {
				txtBomb.fontSize = 25;
				txtBomb.text = "X" + ItemManager.numBoom;
			}
		} else {
			txtBomb.text = "X" + ItemManager.numBoom;
		}
	}
}
