/*
 * Runs the chest screen for two chest kinds, normal and epic. Buying one spends crystals, and
 * opening one uses it up, starts a cooldown for that kind saved in PlayerPrefs and reveals 3 or 5
 * rewards in turn. Start restores the saved cooldown end times through UpdateTime, and Update
 * ticks each running countdown and turns its open button back on when it ends. CheckStateOpen
 * works out the buttons and counts again after each change. WaitShowItem restarts itself for each
 * slot and shares countItem, randomItem, numberItem and isPiece with RandomSlotChest, which grants
 * the reward and returns a sprite index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Localization;

public class UIChestController : MonoBehaviour
{
    public RectTransform rectNormal;
    public RectTransform rectEpic;
    public GridLayoutGroup gridItemNormal;
    public GridLayoutGroup gridItemEpic;

    public Button btnOpenNormal;
    public Button btnOpenEpic;
    public GameObject notiNormal;

    public GameObject notiEpic;

    public Button btnBuyNormal;
    public Button btnBuyEpic;

    public Text txtNumberNormal;
    public Text txtNumberEpic;

    public Button btnCloseItem;
    public Sprite sprEnable;
    public Text txtTimeNormal;
    public Text txtTimeEpic;
    public GameObject timeNormal;
    public GameObject timeEpic;

    public Text txtPiece;
    public Animator animPiece;

    /// <summary>
    /// The next reward slot to reveal, counted from 1. WaitShowItem advances it and ClickClose sets
    /// it back to 1, so each opening starts at the first slot.
    /// </summary>
    private int countItem = 1;

    /// <summary>
    /// End times of the two cooldowns. UpdateTime restores them from PlayerPrefs and the open
    /// handlers set them, and each countdown is worked out from them against the TimeFromToGoogle
    /// clock.
    /// </summary>
    private DateTime _S_time_remaing_EpicChest;
    private DateTime _S_time_remaing_NormalChest;

    /// <summary>
    /// Remaining cooldown. It can be negative once the end time has passed, and Update stops
    /// counting when it is no longer positive.
    /// </summary>
    private TimeSpan countDownEpic;

    private TimeSpan countDownNormal;

    /// <summary>
    /// True while a countdown runs. CheckStateOpen also reads it to keep that kind's open button
    /// disabled.
    /// </summary>
    public bool startCountNormal;

    public bool startCountEpic;

    /// <summary>
    /// Sprite index for the slot being revealed, taken from RandomSlotChest.
    /// </summary>
    private int randomItem;

    /// <summary>
    /// Built once in Start and reused as the one-second delay between reveals.
    /// </summary>
    private WaitForSeconds timeWait;

    /// <summary>
    /// Cooldown after opening, passed to AddHours. It is 0.5 by default, 0.25 with the subscription
    /// flag, and 0 at VIP 11 or higher, which Start checks last so it wins.
    /// </summary>
    private float timeCountDownOpenChest = 0.5f;

    /// <summary>
    /// Set only once the last slot has been revealed. ClickClose ignores clicks until then and
    /// clears it again.
    /// </summary>
    private bool isClose;

    /// <summary>
    /// Amount shown under the current slot. RandomSlotChest sets it after WaitShowItem resets it to
    /// 0.
    /// </summary>
    private int numberItem;

    /// <summary>
    /// Crystal price that ClickBuyNormal checks and spends; costEpic plays the same part for
    /// ClickBuyEpic.
    /// </summary>
    private const int costNormal = 8;

    private const int costEpic = 20;

    public GameObject aboutNormal;
    public GameObject aboutEpic;

    /// <summary>
    /// Set by RandomSlotChest when the roll grants a piece, so that SetInfo uses the special
    /// border.
    /// </summary>
    private bool isPiece;

    public GameObject dialogItemNormal;
    public GameObject dialogItemEpic;

    /// <summary>
    /// Slot views indexed by countItem - 1. WaitShowItem and ClickClose need at least 3 normal
    /// entries and 5 epic ones.
    /// </summary>
    public List<UIItemChest> listItemNormal;
    public List<UIItemChest> listItemEpic;

    /// <summary>
    /// Indexed by the return value of RandomSlotChest, which runs from 0 to 14, so this list needs
    /// at least 15 sprites.
    /// </summary>
    public List<Sprite> listSprItem;

    [Header("Notifi")]
    public Button btnDetail;

    public Button btnNotiMe;
    public Sprite sprReceiptNoti;

    public Sprite sprUnReceiptNoti;

    /// <summary>
    /// Sizes the layout for iPad, picks the cooldown length and the notification sprite, and wires
    /// the buttons. It then restores the saved cooldowns before calling CheckStateOpen, so a
    /// countdown that is still running keeps its open button disabled after a restart.
    /// </summary>
    private void Start()
    {
        if (ItemManager.isIpad)
        {
            rectNormal.sizeDelta = new Vector2(960, 438.9f);
            rectEpic.sizeDelta = new Vector2(960, 481.8f);

            gridItemNormal.cellSize = new Vector2(70, 70);
            gridItemNormal.spacing = new Vector2(20, 15);
            gridItemEpic.cellSize = new Vector2(70, 70);
            gridItemEpic.spacing = new Vector2(20, 15);
        }

        if (PlayerPrefs.GetInt("Legendary_Subscription") == 1)
        {
            timeCountDownOpenChest = 0.25f;
        }

        // Comes after the subscription check, so VIP 11 or higher overrides it with no cooldown at
        // all.
        if (DecodeData.Get(GAMESTATE.VIP, 0) >= 11)
        {
            timeCountDownOpenChest = 0;
        }

        // 0, the default, shows sprReceiptNoti. NotifyMe flips the same key and sprite.
        if (PlayerPrefs.GetInt("ReciveNotifications", 0) == 0)
        {
            this.btnNotiMe.image.sprite = this.sprReceiptNoti;
        }
        else
        {
            this.btnNotiMe.image.sprite = this.sprUnReceiptNoti;
        }

        btnOpenNormal.onClick.AddListener(() =>
        {
            ClickOpenNormal();
        });
        btnOpenEpic.onClick.AddListener(() => { ClickOpenEpic(); });
        btnBuyNormal.onClick.AddListener(() => { ClickBuyNormal(); });
        btnBuyEpic.onClick.AddListener(() => { ClickBuyEpic(); });
        btnCloseItem.onClick.AddListener(ClickClose);

        btnNotiMe.onClick.AddListener(NotifyMe);
        btnDetail.onClick.AddListener(DetailPiece);
        // UpdateTime must run before the checks below, since they read the countdowns it computes.
        // A missing key falls back to the current time, so the remaining span is zero or less and
        // no countdown starts.
        UpdateTime();
        if (countDownEpic.TotalSeconds > 0)
        {
            timeEpic.SetActive(true);
            startCountEpic = true;
        }
        else
        {
            timeEpic.SetActive(false);
        }

        if (countDownNormal.TotalSeconds > 0)
        {
            timeNormal.SetActive(true);
            startCountNormal = true;
        }
        else
        {
            timeNormal.SetActive(false);
        }

        timeWait = new WaitForSeconds(1);

        CheckStateOpen();

        StartCoroutine(WaitOffAnim());
    }

    /// <summary>
    /// Reloads both end times from PlayerPrefs and subtracts the current time to get the remaining
    /// spans. For example, an end time 90 minutes ahead gives 01:30:00, and one already past gives
    /// a negative span.
    /// </summary>
    private void UpdateTime()
    {
        _S_time_remaing_NormalChest = ReadTimestamp("CountDownNormalChest",
            Singleton<TimeFromToGoogle>.Instance.Now());

        countDownNormal = _S_time_remaing_NormalChest - Singleton<TimeFromToGoogle>.Instance.Now();

        _S_time_remaing_EpicChest = ReadTimestamp("CountDownEpicChest",
             Singleton<TimeFromToGoogle>.Instance.Now());

        countDownEpic = _S_time_remaing_EpicChest - Singleton<TimeFromToGoogle>.Instance.Now();
    }

    /// <summary>
    /// Runs each frame. For each running cooldown it works out the remaining time and shows it as
    /// HH:MM:SS. Once the time is up, it turns the open button back on if chests remain and stops
    /// the countdown. The check reads the previous frame's value, so the stop branch runs one frame
    /// after the time runs out.
    /// </summary>
    private void Update()
    {
        if (startCountNormal)
        {
            if (countDownNormal.TotalSeconds > 0)
            {
                countDownNormal = _S_time_remaing_NormalChest - Singleton<TimeFromToGoogle>.Instance.Now();
                string numHour;
                // Pads each part to two digits, so 1 h 5 m 9 s becomes 01:05:09. Hours leaves out
                // whole days.
                if (countDownNormal.Hours < 10)
                {
                    numHour = "0" + countDownNormal.Hours.ToString();
                }
                else
                {
                    numHour = countDownNormal.Hours.ToString();
                }

                string numMinute;
                if (countDownNormal.Minutes < 10)
                {
                    numMinute = "0" + countDownNormal.Minutes.ToString();
                }
                else
                {
                    numMinute = countDownNormal.Minutes.ToString();
                }

                string numSecond;
                if (countDownNormal.Seconds < 10)
                {
                    numSecond = "0" + countDownNormal.Seconds.ToString();
                }
                else
                {
                    numSecond = countDownNormal.Seconds.ToString();
                }

                txtTimeNormal.text = $"{numHour}:{numMinute}:{numSecond}";
            }
            else
            {
                // Only the enabling half of CheckStateOpen happens here. With no chests left, the
                // button keeps the state CheckStateOpen last gave it.
                if (Singleton<ItemManager>.Instance.GetNormalChest() > 0)
                {
                    this.btnOpenNormal.interactable = true;
                    this.btnOpenNormal.GetComponent<Image>().sprite = this.sprEnable;
                    notiNormal.SetActive(true);
                }

                startCountNormal = false;
                timeNormal.SetActive(false);
            }
        }

        // Same steps as the normal countdown, applied to the epic chest's end time and widgets.
        if (startCountEpic)
        {
            if (countDownEpic.TotalSeconds > 0)
            {
                countDownEpic = _S_time_remaing_EpicChest - Singleton<TimeFromToGoogle>.Instance.Now();
                string numHour;
                if (countDownEpic.Hours < 10)
                {
                    numHour = "0" + countDownEpic.Hours.ToString();
                }
                else
                {
                    numHour = countDownEpic.Hours.ToString();
                }

                string numMinute;
                if (countDownEpic.Minutes < 10)
                {
                    numMinute = "0" + countDownEpic.Minutes.ToString();
                }
                else
                {
                    numMinute = countDownEpic.Minutes.ToString();
                }

                string numSecond;
                if (countDownEpic.Seconds < 10)
                {
                    numSecond = "0" + countDownEpic.Seconds.ToString();
                }
                else
                {
                    numSecond = countDownEpic.Seconds.ToString();
                }

                txtTimeEpic.text = $"{numHour}:{numMinute}:{numSecond}";
            }
            else
            {
                if (Singleton<ItemManager>.Instance.GetEpicChest() > 0)
                {
                    this.btnOpenEpic.interactable = true;
                    this.btnOpenEpic.GetComponent<Image>().sprite = this.sprEnable;
                    notiEpic.SetActive(true);
                }

                startCountEpic = false;
                timeEpic.SetActive(false);
            }
        }
    }

    private IEnumerator WaitOffAnim()
    {
        yield return new WaitForSeconds(0.6f);
        gameObject.GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Resets each slot in the open dialog, 3 for normal or 5 for epic, so their animators run
    /// again. It then hides the dialog and the close button and clears the home controller's
    /// isOpenChest flag.
    /// </summary>
    private void ClickClose()
    {
        // Does nothing while rewards are still being revealed, because isClose is false until the
        // last slot appears.
        if (!isClose)
        {
            return;
        }

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        if (dialogItemNormal.activeInHierarchy)
        {
            for (int i = 0; i < 3; i++)
            {
                this.listItemNormal[i].SetDefault();
            }

            dialogItemNormal.SetActive(false);
        }

        if (dialogItemEpic.activeInHierarchy)
        {
            for (int i = 0; i < 5; i++)
            {
                this.listItemEpic[i].SetDefault();
            }

            dialogItemEpic.SetActive(false);
        }

        countItem = 1;
        btnCloseItem.gameObject.SetActive(false);
        Singleton<HomeController>.Instance.isOpenChest = false;
        isClose = false;
    }

    /// <summary>
    /// Opens one normal chest. It sets and saves the cooldown end, reloads the countdowns, shows
    /// the dialog and starts the reveal chain, then takes one chest and schedules a notification.
    /// CheckStateOpen runs last, after startCountNormal is true, so the open button is disabled
    /// even if more chests remain.
    /// </summary>
    private void ClickOpenNormal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, costEpic);

        // With a zero cooldown, VIP 11 or higher, the end time equals now. UpdateTime then yields
        // zero or less, and Update stops the countdown on the next frame.
        _S_time_remaing_NormalChest = Singleton<TimeFromToGoogle>.Instance.Now().AddHours(timeCountDownOpenChest);

        WriteTimestamp("CountDownNormalChest",
            _S_time_remaing_NormalChest);
        // Works out both countdowns again from the time just saved, so Update sees the new
        // positive span.
        UpdateTime();

        startCountNormal = true;
        timeNormal.SetActive(true);
        dialogItemNormal.SetActive(true);
        // The first run of WaitShowItem reads countItem, which ClickClose left at 1.
        StartCoroutine(WaitShowItem(TypeChest.NormalChest));
        btnCloseItem.gameObject.SetActive(true);
        Singleton<ItemManager>.Instance.AddNormalChest(-1);

        Singleton<NotificationManager>.Instance.PushNotifileOpenChestNormal(this.timeCountDownOpenChest * 60f);
        Singleton<AnalysticManager>.Instance.ChestNormalOpen();
        CheckStateOpen();
    }

    /// <summary>
    /// Same sequence as ClickOpenNormal for the epic chest, revealing 5 slots instead of 3 and
    /// using the epic key, flags and notification.
    /// </summary>
    private void ClickOpenEpic()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, costEpic);

        _S_time_remaing_EpicChest = Singleton<TimeFromToGoogle>.Instance.Now().AddHours(timeCountDownOpenChest);

        WriteTimestamp("CountDownEpicChest",
            _S_time_remaing_EpicChest);
        UpdateTime();

        startCountEpic = true;
        timeEpic.SetActive(true);
        dialogItemEpic.SetActive(true);
        StartCoroutine(WaitShowItem(TypeChest.EpicChest));
        btnCloseItem.gameObject.SetActive(true);
        Singleton<ItemManager>.Instance.AddEpicChest(-1);

        Singleton<NotificationManager>.Instance.PushNotifileOpenChestEpic(this.timeCountDownOpenChest * 60f);
        Singleton<AnalysticManager>.Instance.ChestEpicOpen();
        CheckStateOpen();
    }

    /// <summary>
    /// If the balance covers costNormal, spends it, adds one normal chest, shows it in the shared
    /// reward popup and refreshes the buttons. Otherwise it shows a confirm dialog whose callback
    /// hides the spin popup and then opens the in-app dialog.
    /// </summary>
    private void ClickBuyNormal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (DecodeData.Get(GAMESTATE.CRYSTAl, 0) >= costNormal)
        {
            Singleton<GoldInapp>.Instance.UpdateCrystal(-costNormal, SpendCrystal.BuyChest);
            Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.Buy);
            int[] idItem = { 24 };
            // The reward popup takes matching arrays of item ids and quantities, one entry each
            // here.
            int[] quantityItem = { 1 };

            UIRewardAll.instance.ShowItem(idItem, quantityItem);
            CheckStateOpen();
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
            {
                SingletonPopup<SpinController>.Instance.Hide(() =>
                {
                    ItemManager.isHome = true;
                    SingletonPopup<DialogInapp>.Instance.Show(3);
                });
            });
        }
    }

    /// <summary>
    /// Same as ClickBuyNormal, but with costEpic and an epic chest.
    /// </summary>
    private void ClickBuyEpic()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (DecodeData.Get(GAMESTATE.CRYSTAl, 0) >= costEpic)
        {
            Singleton<GoldInapp>.Instance.UpdateCrystal(-costEpic, SpendCrystal.BuyChest);
            Singleton<ItemManager>.Instance.AddEpicChest(1, CollectChest.Buy);
            int[] idItem = { 25 };
            int[] quantityItem = { 1 };

            UIRewardAll.instance.ShowItem(idItem, quantityItem);
            CheckStateOpen();
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
            {
                SingletonPopup<SpinController>.Instance.Hide(() =>
                {
                    ItemManager.isHome = true;
                    SingletonPopup<DialogInapp>.Instance.Show(3);
                });
            });
        }
    }

    /// <summary>
    /// Each open button is enabled only when a chest of that kind is owned and its cooldown is not
    /// running. Enabled buttons get sprEnable and show their notice, while disabled ones keep their
    /// current sprite. It also refreshes the localized chest counts and the piece total, so call it
    /// after any change to chests, pieces or the startCount flags.
    /// </summary>
    private void CheckStateOpen()
    {
        if (Singleton<ItemManager>.Instance.GetNormalChest() > 0 && !startCountNormal)
        {
            this.btnOpenNormal.interactable = true;
            this.btnOpenNormal.GetComponent<Image>().sprite = this.sprEnable;
            notiNormal.SetActive(true);
        }
        else
        {
            this.btnOpenNormal.interactable = false;
            notiNormal.SetActive(false);
        }

        if (Singleton<ItemManager>.Instance.GetEpicChest() > 0 && !startCountEpic)
        {
            this.btnOpenEpic.interactable = true;
            this.btnOpenEpic.GetComponent<Image>().sprite = this.sprEnable;
            notiEpic.SetActive(true);
        }
        else
        {
            this.btnOpenEpic.interactable = false;
            notiEpic.SetActive(false);
        }

        txtNumberNormal.text =
            TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_quantity") + " " +
            Singleton<ItemManager>.Instance.GetNormalChest().ToString();
        txtNumberEpic.text =
            TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_quantity") + " " +
            Singleton<ItemManager>.Instance.GetEpicChest().ToString();

        txtPiece.text = Singleton<ItemManager>.Instance.GetPiece().ToString();
    }

    /// <summary>
    /// Reveals one slot per run and then starts a fresh run for the next, until slot 3 (normal) or
    /// slot 5 (epic) sets isClose. RandomSlotChest grants the reward before the one-second wait,
    /// and the slot shows it after. For a normal chest, slot 1 appears after 2 s, slots 2 and 3
    /// after 1 s more each, and then countItem is 4 and isClose is true.
    /// </summary>
    private IEnumerator WaitShowItem(TypeChest typeChest)
    {
        if (countItem == 1)
        {
            yield return timeWait;
        }

        numberItem = 0;
        // Tells the home controller that a chest is open. ClickClose clears this flag.
        Singleton<HomeController>.Instance.isOpenChest = true;

        if (typeChest == TypeChest.NormalChest)
        {
            isPiece = false;
            randomItem = RandomSlotChest(countItem);
            yield return timeWait;

            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
            // Stopping the slot's animator before setting its sprite and count keeps the result on
            // screen. SetDefault turns the animator back on when the dialog closes.
            listItemNormal[countItem - 1].anim.enabled = false;
            listItemNormal[countItem - 1].SetInfo(listSprItem[randomItem], isPiece);
            listItemNormal[countItem - 1].txtNumber.gameObject.SetActive(true);
            // RandomSlotChest returns 14 only for a piece, so only pieces vibrate.
            if (randomItem == 14)
            {
                UIRewardAll.instance.Vibrate(1);
            }

            // Gold amounts of 1000 or more use the N0 format with group separators, such as 2,000
            // in cultures that use commas. Smaller counts show as x1.
            if (numberItem >= 1000)
            {
                listItemNormal[countItem - 1].txtNumber.text = numberItem.ToString("N0");
            }
            else
            {
                listItemNormal[countItem - 1].txtNumber.text = "x" + numberItem.ToString();
            }

            // Advanced before the next run starts, so that run reads it as its own slot.
            countItem++;
            if (countItem <= 3)
            {
                StartCoroutine(WaitShowItem(TypeChest.NormalChest));
            }
            else
            {
                isClose = true;
            }
        }
        else if (typeChest == TypeChest.EpicChest)
        {
            isPiece = false;
            randomItem = RandomSlotChest(countItem);
            yield return timeWait;

            Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILYTASK_SUCCESS);
            listItemEpic[countItem - 1].anim.enabled = false;
            listItemEpic[countItem - 1].SetInfo(listSprItem[randomItem], isPiece);
            listItemEpic[countItem - 1].txtNumber.gameObject.SetActive(true);
            if (randomItem == 14)
            {
                UIRewardAll.instance.Vibrate(1);
            }

            // Here amounts of 1000 or more print as plain digits, such as 3000, and smaller ones
            // as x3.
            if (numberItem >= 1000)
            {
                listItemEpic[countItem - 1].txtNumber.text = numberItem.ToString();
            }
            else
            {
                listItemEpic[countItem - 1].txtNumber.text = "x" + numberItem.ToString();
            }

            countItem++;
            if (countItem <= 5)
            {
                StartCoroutine(WaitShowItem(TypeChest.EpicChest));
            }
            else
            {
                isClose = true;
            }
        }
    }

    /// <summary>
    /// Rolls 1 to 5 (the int overload's upper bound is exclusive), grants the reward for the given
    /// slot and returns its index into listSprItem. It sets numberItem and, for a piece, isPiece.
    /// For example, slot 3 rolling 2 adds 2000 gold, sets numberItem to 2000 and returns 6. A slot
    /// outside 1 to 5 grants nothing and returns the raw roll.
    /// </summary>
    public int RandomSlotChest(int Slot)
    {
        int display = UnityEngine.Random.Range(1, 6);
        if (Slot == 1)
        {
            switch (display)
            {
                // Slot 1 grants one consumable by raising a static counter on ItemManager and
                // calling its update method. It returns indices 0 to 4.
                case 1:
                    ItemManager.numPower++;
                    Singleton<ItemManager>.Instance.UpdateNumPower();
                    display = 0;
                    numberItem = 1;
                    break;
                case 2:
                    ItemManager.numSuper++;
                    Singleton<ItemManager>.Instance.UpdateNumSuper();
                    display = 1;
                    numberItem = 1;
                    break;
                case 3:
                    ItemManager.numShield++;
                    Singleton<ItemManager>.Instance.UpdateNumShield();
                    display = 2;
                    numberItem = 1;
                    break;
                case 4:
                    ItemManager.numBoom++;
                    Singleton<ItemManager>.Instance.UpdateNumBoom();
                    display = 3;
                    numberItem = 1;
                    break;
                case 5:
                    ItemManager.numLife++;
                    Singleton<ItemManager>.Instance.UpdateNumLife();
                    display = 4;
                    numberItem = 1;
                    break;
            }
        }
        else if (Slot == 2)
        {
            switch (display)
            {
                case 1:
                    // Ships 4 to 8 map to sprite indices 7 to 11, so the index is the ship plus 3.
                    // Slot 4 uses the same mapping for ships 6 to 10.
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(4, 1);
                    display = 7;
                    numberItem = 1;
                    break;
                case 2:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(5, 1);
                    display = 8;
                    numberItem = 1;
                    break;
                case 3:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(6, 1);
                    display = 9;
                    numberItem = 1;
                    break;
                case 4:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(7, 1);
                    display = 10;
                    numberItem = 1;
                    break;
                case 5:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(8, 1);
                    display = 11;
                    numberItem = 1;
                    break;
            }
        }
        else if (Slot == 3)
        {
            switch (display)
            {
                case 1:
                    Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.Chest);
                    display = 6;
                    numberItem = 1000;
                    break;
                case 2:
                    Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.Chest);
                    display = 6;
                    numberItem = 2000;
                    break;
                case 3:
                    Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.Chest);
                    display = 6;
                    numberItem = 3000;
                    break;
                case 4:
                    Singleton<GoldInapp>.Instance.UpdateGold(4000, CollectGold.Chest);
                    display = 6;
                    numberItem = 4000;
                    break;
                // A piece also refreshes the piece counter and plays its animation one second
                // later through ShowAnimGetPiece.
                case 5:
                    Singleton<ItemManager>.Instance.AddPiece(1);
                    StartCoroutine(ShowAnimGetPiece());
                    display = 14;
                    numberItem = 1;
                    isPiece = true;
                    break;
            }
        }
        else if (Slot == 4)
        {
            switch (display)
            {
                case 1:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(6, 1);
                    display = 9;
                    numberItem = 1;
                    break;
                case 2:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(7, 1);
                    display = 10;
                    numberItem = 1;
                    break;
                case 3:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(8, 1);
                    display = 11;
                    numberItem = 1;
                    break;
                case 4:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(9, 1);
                    display = 12;
                    numberItem = 1;
                    break;
                case 5:
                    Singleton<ItemManager>.Instance.AddNumSpaceShip(10, 1);
                    display = 13;
                    numberItem = 1;
                    break;
            }
        }
        else if (Slot == 5)
        {
            switch (display)
            {
                case 1:
                    // Crystals all share sprite index 5, and numberItem carries the amount of 1 to
                    // 3.
                    Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.Chest);
                    display = 5;
                    numberItem = 1;
                    break;
                case 2:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.Chest);
                    display = 5;
                    numberItem = 2;
                    break;
                case 3:
                    Singleton<GoldInapp>.Instance.UpdateCrystal(3, CollectCrystal.Chest);
                    display = 5;
                    numberItem = 3;
                    break;
                case 4:
                    // Rolls 4 and 5 both give a piece, so slot 5 yields one 2 times in 5.
                    Singleton<ItemManager>.Instance.AddPiece(1);
                    StartCoroutine(ShowAnimGetPiece());
                    display = 14;
                    numberItem = 1;
                    isPiece = true;
                    break;
                case 5:
                    Singleton<ItemManager>.Instance.AddPiece(1);
                    StartCoroutine(ShowAnimGetPiece());
                    display = 14;
                    numberItem = 1;
                    isPiece = true;
                    break;
            }
        }

        return display;
    }

    /// <summary>
    /// Waits the same one second that WaitShowItem waits before showing the slot, then shows the
    /// new piece total and plays GetPiece.
    /// </summary>
    private IEnumerator ShowAnimGetPiece()
    {
        yield return timeWait;
        txtPiece.text = Singleton<ItemManager>.Instance.GetPiece().ToString();
        animPiece.Play("GetPiece");
    }

    /// <summary>
    /// Times are stored as DateTime.ToBinary values in string form. A missing key reads as "0" and
    /// returns defaultValue, and a non-numeric string makes Convert.ToInt64 throw.
    /// </summary>
    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long num = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        return num == 0L ? defaultValue : DateTime.FromBinary(num);
    }

    /// <summary>
    /// ToBinary keeps the DateTime kind, so ReadTimestamp gets the same value back with FromBinary.
    /// </summary>
    private void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    /// <summary>
    /// This method and the three after it show or hide the info panel for each chest kind, with a
    /// click sound.
    /// </summary>
    public void OpenAboutNormal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        aboutNormal.SetActive(true);
    }

    public void OpenAboutEpic()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        aboutEpic.SetActive(true);
    }

    public void CloseAboutNormal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        aboutNormal.SetActive(false);
    }

    public void CloseAboutEpic()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        aboutEpic.SetActive(false);
    }


    /// <summary>
    /// Shows a localized text about pieces in the confirm dialog.
    /// </summary>
    public void DetailPiece()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_piece_for_unlock"));
    }

    /// <summary>
    /// Flips ReciveNotifications between 0 and 1 and swaps the button sprite to match the mapping
    /// used in Start. It saves the flag before clearing local notifications and calling
    /// PushNotification.
    /// </summary>
    public void NotifyMe()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        int receive = PlayerPrefs.GetInt("ReciveNotifications", 0);
        if (receive == 0)
        {
            receive = 1;
            this.btnNotiMe.image.sprite = this.sprUnReceiptNoti;
        }
        else
        {
            receive = 0;
            this.btnNotiMe.image.sprite = this.sprReceiptNoti;
        }

        PlayerPrefs.SetInt("ReciveNotifications", receive);
        LocalNotification.ClearNotifications();
        Singleton<NotificationManager>.Instance.PushNotification();
    }
}
