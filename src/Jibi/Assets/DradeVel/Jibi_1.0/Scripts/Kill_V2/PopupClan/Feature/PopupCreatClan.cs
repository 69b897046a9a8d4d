/*
 * Collects the settings for a new clan and passes them to ClanHomeManager.CreatClan. Required
 * level and join fee are chosen by stepping an index through reqLevel and reqGol with paired arrow
 * buttons. CheckReqLevel and CheckJoinGold hide whichever arrow would step past either end. Start
 * builds reqLevel from the player's level and wires the listeners, and OnEnable picks a random
 * avatar and caches the shiny effect that ChangeAvatar(int, int) toggles.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class PopupCreatClan : PopupClan
{
    public InputField clanName;
    public InputField descripttion;
    public Text requirelevel;
    public Text feeJoint;
    public Button btnCreat;
    public Button btnChangeAvatar;
	public int Avatar;

	public int typeAvatar;
    public Image avatar;
    public Text notiText;
    public GameObject notiOb;
    public Button btnTraiLevel;
    public Button btnPhaiLevel;
    public Button btnTraiJoinFee;
    public Button btnPhaiJoinFee;
    _2dxFX_Shiny_Reflect effect;
    /// <summary>
    /// Level choices in steps of 10, filled by Start; reqLevelValue indexes it.
    /// </summary>
    public List<int> reqLevel = new List<int>();
    public int reqLevelValue;
    /// <summary>
    /// Join fee choices from 0 to 100000 in steps of 10000, indexed by joinFeeValue.
    /// </summary>
    int[] reqGol = new int[] { 0, 10000, 20000,30000,40000,50000,60000,70000,80000,90000, 100000 };
    public int joinFeeValue;

    void OnApplicationPause(bool pause)
    {
    }
    public void OnEnable()
    {
        // Random.Range with ints excludes the upper bound, so the starting avatar is 0 to 19,
        // shown as type 0.
        Avatar = UnityEngine.Random.Range(0,20);
	    btnChangeAvatar.image.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(Avatar, 0);
        // Cached for ChangeAvatar(int, int), which checks it for null because the avatar object
        // may lack this component.
        effect = avatar.gameObject.GetComponent<_2dxFX_Shiny_Reflect>();
    }

    void ClickBtnPhaiLevel()
    {
       Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

        // No bounds check here; CheckReqLevel hides this arrow at the last entry, which keeps the
        // index in range.
        reqLevelValue++;
        requirelevel.text = reqLevel[reqLevelValue].ToString();
        CheckReqLevel();
    }
    void ClickBtTraiLevel()
    {
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

        reqLevelValue--;
        requirelevel.text = reqLevel[reqLevelValue].ToString();
        CheckReqLevel();
    }
    void ClickBtnPhaiJoin()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);



        joinFeeValue++;
        feeJoint.text = reqGol[joinFeeValue].ToString("N0");
        CheckJoinGold();
    }
    void ClickBtTraiJoin()
    {
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);

        joinFeeValue--;
        feeJoint.text = reqGol[joinFeeValue].ToString("N0");
        CheckJoinGold();
    }
    void CheckReqLevel()
    {
        // Both arrows hide when the list is empty. At index 0 only the Phai arrow can show, and
        // only if a second entry exists.
        int lenght = reqLevel.Count;
        if (lenght < 1)
        {
            btnTraiLevel.gameObject.SetActive(false);
            btnPhaiLevel.gameObject.SetActive(false);
        }
        else if (reqLevelValue <= 0)
        {
            btnTraiLevel.gameObject.SetActive(false);
            btnPhaiLevel.gameObject.SetActive(lenght > 1);
        }
        else if (reqLevelValue >= lenght - 1)
        {
            btnTraiLevel.gameObject.SetActive(true);
            btnPhaiLevel.gameObject.SetActive(false);
        }
        else
        {
            btnTraiLevel.gameObject.SetActive(true);
            btnPhaiLevel.gameObject.SetActive(true);
        }
    }
    void CheckJoinGold()
    {
        int lenght = reqGol.Length;
        // reqGol always has entries, so only the two ends need handling here.
        if (joinFeeValue <= 0)
        {
            btnTraiJoinFee.gameObject.SetActive(false);
            btnPhaiJoinFee.gameObject.SetActive(true);
        }
        
        else if (joinFeeValue >= lenght - 1)
        {
            btnTraiJoinFee.gameObject.SetActive(true);
            btnPhaiJoinFee.gameObject.SetActive(false);
        }
        else
        {
            btnTraiJoinFee.gameObject.SetActive(true);
            btnPhaiJoinFee.gameObject.SetActive(true);
        }
    }
    public override void Start()
    {
        base.Start();
        feeJoint.text = "0";
        requirelevel.text = "0";
        clanName.onEndEdit.AddListener((string x) =>
        {
            notiOb.SetActive(false);
        });
        // Pressing into the name or description field shows a localized hint in notiOb, and
        // finishing the edit hides it.
        clanName.gameObject.AttachEventTrigger(LogNotice, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt121"), EventTriggerType.PointerDown);
        
        descripttion.onEndEdit.AddListener((string x) =>
        {
            notiOb.SetActive(false);
        });
        descripttion.gameObject.AttachEventTrigger(LogNotice, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt67"), EventTriggerType.PointerDown);

        btnChangeAvatar.onClick.AddListener(ChangeAvatar);

        btnCreat.onClick.AddListener(Creat);

        btnTraiLevel.onClick.AddListener(ClickBtTraiLevel);
        btnPhaiLevel.onClick.AddListener(ClickBtnPhaiLevel);
        btnTraiJoinFee.onClick.AddListener(ClickBtTraiJoin);
        btnPhaiJoinFee.onClick.AddListener(ClickBtnPhaiJoin);

        int levelPlayer = DecodeData.Get(GAMESTATE.LEVEL, 1);

        // Rounds the level down to a multiple of 20 and halves it. Level 57 gives 20 and the
        // choices 0, 10, 20, while any level from 0 to 19 gives only 0.
        levelPlayer = (levelPlayer / 20) * 10;
        for (int i = 0; i <= levelPlayer; i += 10 )
            reqLevel.Add(i);

        // Runs after reqLevel is filled so the arrows match its length.
        CheckReqLevel();
        CheckJoinGold();
    }
    void LogNotice(string notice)
    {
        notiOb.SetActive(true);
        notiText.text = notice;
    }
    void Creat()
    {
		// Crystal cost is 10, or 20 when the avatar type is 1; the gold check is a fixed 100000.
		int moneyCreat = 10;
		if (this.typeAvatar == 1) {
			moneyCreat = 20;
		}
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (Singleton<GoldInapp>.Instance.CheckGold(100000))
        {
            
        
            if (Singleton<GoldInapp>.Instance.CheckCrystal(moneyCreat))
            {
                string clanNameValue = clanName.text;
                if (string.IsNullOrEmpty(clanName.text))
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt68"), null, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
                    return;
                }
                string descripttionValue = descripttion.text;

                int reqLevelValue;
                // This local hides the index field of the same name and holds the displayed level,
                // parsed back from the label, while the fee is looked up by index.
                int.TryParse(requirelevel.text, out reqLevelValue);

                int ReqGoldValue;
                ReqGoldValue = reqGol[joinFeeValue];
				// Only balances are checked here; this method itself deducts neither gold nor
				// crystal.
				Singleton<ClanHomeManager>.Instance.CreatClan(clanNameValue, descripttionValue, reqLevelValue, ReqGoldValue, this.Avatar, this.typeAvatar);
            }
            else
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
                {
                    SingletonPopup<DialogInapp>.Instance.Show(0, true);
                }, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));

            }
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
            {
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
            }, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));

        }
    }
	public void ChangeAvatar(int image, int type)
    {
		avatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(image, type);
		// Type 0 turns the shiny effect off and any other type turns it on; the image and type are
		// kept for Creat.
		if (type == 0) {
			if (effect != null) {
				effect.enabled = false;
			} 
		} else {
			if (effect != null) {
				effect.enabled = true;
			} 
		}
		this.Avatar = image;
		this.typeAvatar = type;
    }
    private void CheckLevelRequired(InputField _inputField)
    {
        int Level = DecodeData.Get(GAMESTATE.LEVEL, 1);
        
        int _inputValue;
        int.TryParse(_inputField.text, out _inputValue);
        if (_inputValue > Level / 2)
        {
            // Caps the typed level at half the player's level; for example, level 35 allows at
            // most 17.
            _inputField.text = (Level / 2).ToString();
        }
    }
    private void CheckReqFeeJoin(string _inputField)
    {
        notiOb.SetActive(false);

        int _inputReal, _inputValue;
        int.TryParse(_inputField, out _inputValue);
        // Rounds down to a whole thousand, so 12345 becomes 12000.
        _inputReal = (_inputValue / 1000) * 1000;
        feeJoint.text = _inputReal.ToString();

    }
    private void ChangeAvatar()
    {
        Singleton<ClanHomeManager>.Instance.PopupChooseAvatar.gameObject.SetActive(true);
		// Opens the avatar chooser preselected with the current image and type.
		Singleton<ClanHomeManager>.Instance.PopupChooseAvatar.Show (Avatar, typeAvatar);
    }
}
