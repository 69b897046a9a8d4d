/*
 * Lets a clan's settings be edited (description, required level, join fee and avatar) and sends
 * them to ClanHomeManager.EditClan. Awake caches the shine effect and shows the clan's current
 * avatar. OnEnable rebuilds the level choices from the player's level and loads the current values
 * from GAMESTATE.clanInfo. Start wires the buttons. The level and fee arrows step an index into
 * reqLevel or reqGol, and CheckReqLevel and CheckJoinGold hide any arrow that has no entry beyond
 * it. Edit charges crystal or gold for a changed avatar when VIP is below 10, then sends the edit.
 */
using Localization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupEditClan : PopupClan
{
    public Text clanName;
    public InputField descripttion;
    /// <summary>
    /// Level choices, rebuilt in each OnEnable as multiples of 10 starting from 0; reqLevelValue
    /// indexes this list, so entry i holds i * 10.
    /// </summary>
    public List<int> reqLevel = new List<int>();
    public Text requirelevel;
    public Text feeJoint;
    public Button btnEdit;
    public Button btnChangeAvatar;
    public Button btnTraiLevel, btnPhaiLevel, btnTraiJoinFee, btnPhaiJoinFee;
    public int Avatar;
    public int typeAvatar;
    public Image avatar;
    public Text notiText;
    public GameObject notiOb;
    public _2dxFX_Shiny_Reflect effect;

    /// <summary>
    /// Index into reqLevel; OnEnable sets it to the clan's required level divided by 10.
    /// </summary>
    public int reqLevelValue;
    /// <summary>
    /// Join fee steps of 10000 from 0 to 100000; joinFeeValue indexes this array, and Edit sends
    /// the selected entry as the fee.
    /// </summary>
    int[] reqGol = { 0, 10000, 20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000 };
    /// <summary>
    /// Index into reqGol, set in OnEnable as joinFee / 10000, so a fee of 30000 selects index 3.
    /// </summary>
    public int joinFeeValue;

    public override void Start()
    {
        base.Start();
        // Hides the notice when description editing ends; the notice is shown by the pointer-down
        // trigger below, which is given the localized clan_txt67 text for LogNotice.
        this.descripttion.onEndEdit.AddListener((x) =>
        {
            this.notiOb.SetActive(false);
        });

        this.descripttion.gameObject.AttachEventTrigger(delegate (string result)
        {
            this.LogNotice(result);
        }, LocalizationManager.Instance.GetLocalizedValue("clan_txt67"), UnityEngine.EventSystems.EventTriggerType.PointerDown);

        this.btnChangeAvatar.onClick.AddListener(this.ChangeAvatar);
        this.btnEdit.onClick.AddListener(this.Edit);

        this.btnTraiLevel.onClick.AddListener(this.ClickBtTraiLevel);
        this.btnPhaiLevel.onClick.AddListener(this.ClickBtnPhaiLevel);

        this.btnTraiJoinFee.onClick.AddListener(this.ClickBtTraiJoin);
        this.btnPhaiJoinFee.onClick.AddListener(this.ClickBtnPhaiJoin);
    }

    /// <summary>
    /// Right level arrow: moves one entry up in reqLevel, shows that value, then lets CheckReqLevel
    /// hide the arrow once the last entry is reached.
    /// </summary>
    private void ClickBtnPhaiLevel()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        this.reqLevelValue++;
        this.requirelevel.text = this.reqLevel[this.reqLevelValue].ToString();
        this.CheckReqLevel();
    }

    private void ClickBtTraiLevel()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        this.reqLevelValue--;
        this.requirelevel.text = this.reqLevel[this.reqLevelValue].ToString();
        this.CheckReqLevel();
    }

    /// <summary>
    /// Right fee arrow: steps joinFeeValue and shows the reqGol entry with thousand separators
    /// through the N0 format.
    /// </summary>
    private void ClickBtnPhaiJoin()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        this.joinFeeValue++;
        this.feeJoint.text = this.reqGol[this.joinFeeValue].ToString("N0");
        this.CheckJoinGold();
    }

    private void ClickBtTraiJoin()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        this.joinFeeValue--;
        this.feeJoint.text = this.reqGol[this.joinFeeValue].ToString("N0");
        this.CheckJoinGold();
    }

    /// <summary>
    /// Shows only the arrows that lead to another entry: none for an empty list, only the right
    /// arrow at index 0 when more entries exist, and only the left arrow at the last index. With
    /// three entries, index 0 shows right only, 1 shows both and 2 shows left only.
    /// </summary>
    void CheckReqLevel()
    {
        int max = this.reqLevel.Count;
        if (max < 1)
        {
            this.btnTraiLevel.gameObject.SetActive(false);
            this.btnPhaiLevel.gameObject.SetActive(false);
        }
        else
        {
            if (this.reqLevelValue <= 0)
            {
                this.btnTraiLevel.gameObject.SetActive(false);
                this.btnPhaiLevel.gameObject.SetActive(max > 1);
            }
            else if (this.reqLevelValue >= max - 1)
            {
                this.btnTraiLevel.gameObject.SetActive(true);
                this.btnPhaiLevel.gameObject.SetActive(false);
            }
            else
            {
                this.btnTraiLevel.gameObject.SetActive(true);
                this.btnPhaiLevel.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same arrow rule over reqGol's 11 entries, where index 0 hides the left arrow and index 10
    /// hides the right. There is no empty case, because the array is fixed.
    /// </summary>
    void CheckJoinGold()
    {
        int max = this.reqGol.Length;
        if (this.joinFeeValue <= 0)
        {
            this.btnTraiJoinFee.gameObject.SetActive(false);
            this.btnPhaiJoinFee.gameObject.SetActive(true);
        }
        else if (this.joinFeeValue >= max - 1)
        {
            this.btnTraiJoinFee.gameObject.SetActive(true);
            this.btnPhaiJoinFee.gameObject.SetActive(false);
        }
        else
        {
            this.btnTraiJoinFee.gameObject.SetActive(true);
            this.btnPhaiJoinFee.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the notice panel with the given text; the panel stays up until description editing
    /// ends.
    /// </summary>
    void LogNotice(string notice)
    {
        this.notiOb.SetActive(true);
        this.notiText.text = notice;
    }

    /// <summary>
    /// Unity runs this before OnEnable and Start. The shine effect is therefore cached before
    /// ChangeAvatar toggles it, and the clan's current avatar becomes the starting Avatar and
    /// typeAvatar that Edit compares against.
    /// </summary>
    void Awake()
    {
        this.effect = this.avatar.gameObject.GetComponent<_2dxFX_Shiny_Reflect>();

        this.ChangeAvatar(GAMESTATE.clanInfo.avatar, GAMESTATE.clanInfo.avatarVip);
    }

    void OnEnable()
    {
        int playerLevel = DecodeData.Get(GAMESTATE.LEVEL, 1);
        // Integer division halves the level and rounds it down to a multiple of 10. Level 47 gives
        // 47 / 20 = 2, times 10 = 20, so the choices become 0, 10 and 20.
        playerLevel = (playerLevel / 20) * 10;
        this.reqLevel.Clear();
        for (int i = 0; i <= playerLevel; i += 10)
        {
            this.reqLevel.Add(i);
        }

        this.clanName.text = GAMESTATE.clanInfo.name;
        this.descripttion.text = GAMESTATE.clanInfo.description;
        this.requirelevel.text = GAMESTATE.clanInfo.reqLevel.ToString();
        this.feeJoint.text = GAMESTATE.clanInfo.joinFee.ToString("N0");

        // Turns the stored values into list indexes: a required level of 20 gives index 2, and a
        // fee of 50000 gives index 5.
        this.reqLevelValue = GAMESTATE.clanInfo.reqLevel / 10;
        this.joinFeeValue = GAMESTATE.clanInfo.joinFee / 10000;

        // Sets arrow visibility for the indexes just loaded.
        this.CheckReqLevel();
        this.CheckJoinGold();
    }

    /// <summary>
    /// Opens the avatar picker, preset with the current image and type.
    /// </summary>
    void ChangeAvatar()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ClanHomeManager.Instance.PopupChooseAvatar.gameObject.SetActive(true);
        ClanHomeManager.Instance.PopupChooseAvatar.Show(this.Avatar, this.typeAvatar);
    }

    void Edit()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        string clanname = this.clanName.text;

        // An empty name stops the edit with a localized message.
        if (string.IsNullOrEmpty(clanname))
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("clan_txt68"),null,null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
            return;
        }

        // A cost applies only when the image or its type differs from the stored clan avatar and
        // the player's VIP is below 10. Type 1 costs 10 crystal and any other type costs 10000
        // gold. The currency is taken here, before EditClan is called. Short funds stop the edit,
        // and that dialog's confirm opens the in-app shop.
        if (this.Avatar != GAMESTATE.clanInfo.avatar || this.typeAvatar != GAMESTATE.clanInfo.avatarVip)
        {
            if (DecodeData.Get(GAMESTATE.VIP, 0) < 10)
            {
                if (this.typeAvatar == 1)
                {
                    if (!GoldInapp.Instance.CheckCrystal(10))
                    {
                        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
                        {
                            ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                        }, null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
                        return;
                    }

                    GoldInapp.Instance.UpdateCrystal(-10, SpendCrystal.ChangeAvatar);
                }
                else
                {
                    if (!GoldInapp.Instance.CheckGold(10000))
                    {
                        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
                        {
                            ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(0, true);
                        }, null, LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
                        return;
                    }

                    GoldInapp.Instance.UpdateGold(-10000, SpendGold.ChangeAvatar);
                }
            }

        }

        string description = this.descripttion.text;
        int reqLevelInt = 0;
        // The level is read back from the displayed text, so a text that fails to parse leaves it
        // at 0. The fee is taken from reqGol at joinFeeValue.
        int.TryParse(this.requirelevel.text, out reqLevelInt);
        int reqJoinFee = this.reqGol[this.joinFeeValue];
        ClanHomeManager.Instance.EditClan(clanname, description, reqLevelInt, reqJoinFee, this.Avatar, this.typeAvatar);
    }

    /// <summary>
    /// Shows the chosen avatar and records it for Edit. Type 0 turns the shine effect off and any
    /// other type turns it on, when the effect component exists.
    /// </summary>
    public void ChangeAvatar(int image, int type)
    {
        this.avatar.sprite = GAMESTATE.Instance.GetAvatarClan(image, type);

        if (type == 0)
        {
            if (this.effect != null)
            {
                this.effect.enabled = false;
            }
        }
        else
        {
            if (this.effect != null)
            {
                this.effect.enabled = true;
            }
        }

        this.Avatar = image;
        this.typeAvatar = type;
    }

    void CheckReqFeeJoin(string _inputField)
    {
        int value;
        int.TryParse(_inputField, out value);
        int localValue = 0;
        localValue = value / 1000;
        localValue *= 1000;
        this.feeJoint.text = localValue.ToString();
    }

    void CheckLevelRequired(InputField _inputField)
    {
        int playerLevel = DecodeData.Get(GAMESTATE.LEVEL, 1);
        int level;
        int.TryParse(_inputField.text, out level);

        if (level > playerLevel / 2)
        {
            _inputField.text = (playerLevel / 2).ToString();
        }
    }
}
