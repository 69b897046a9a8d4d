/*
 * Drives the VIP screen: it loads the player's VIP level and points from DecodeData into
 * ItemManager, shows one level page at a time and draws progress toward the next level. Start
 * opens the next level's page; when the PlayerPrefs key CollectVip plus the current level is 1, it
 * shows that level's reward instead and hides paging. Next and Previous move index between 1 and
 * 12 and call Show to swap pages. Update polls VIP points each frame and calls UpdateVip when they
 * change. ItemManager.isVipShow is true from Start until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Localization;

public class VipController : Singleton<VipController>
{
    public static VipController instance;
    public GameObject fxClaim;
    public GameObject[] _contentVip;
    public Image titleVip;
    public Text txtVipNumber;
    public Sprite[] listSprVip;
    public Sprite[] sprClaim;
    public Button next, previous;
    public Image progressVip;
    public Text requied;
    public Text txtProgress;
    public int vipPoint;
    public int index;
    public GameObject lineVip;
    public Button helpBtn;
    /// <summary>
    /// Points needed to leave each level, indexed by the current level 0 to 11; level 2 needs 6,
    /// and level 12 has no entry, so it is treated as the maximum.
    /// </summary>
    public int[] _pointVipMax = new int[]
     {
         1,
         3,
         6,
         11,
         21,
         51,
         100,
         200,
         500,
         1000,
         1500,
         2000
     };
    public GameObject[] listReward;
    public GameObject contentVip1;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        if (ItemManager.on_off_Vip1_LastUpgrade == 0)
        {
            contentVip1.SetActive(false);
        }
        SoundManager.instance.PlayMenuMusicBg();

        ItemManager.isVipShow = true;
        ItemManager.vip = DecodeData.Get(GAMESTATE.VIP, 0);
        vipPoint = DecodeData.Get(GAMESTATE.VIP_POINT, 0);
        Debug.Log("vipPoint:" + vipPoint);
        // Below level 12 the next level's page is shown, so listSprVip and _contentVip need 13
        // entries, indices 0 to 12.
        if (ItemManager.vip < 12)
        {
            titleVip.sprite = listSprVip[ItemManager.vip + 1];
            _contentVip[ItemManager.vip + 1].SetActive(true);
        }
        else
        {
            titleVip.sprite = listSprVip[ItemManager.vip];
            _contentVip[ItemManager.vip].SetActive(true);
        }
        txtVipNumber.text = "VIP " + ItemManager.vip.ToString();
        titleVip.SetNativeSize();

        next.onClick.AddListener(Next);
        previous.onClick.AddListener(Previous);
        helpBtn.onClick.AddListener(() => { Help(); });

        // index is the page being viewed; at level 12 it starts at 13 and is clamped to 12 below
        // or in Show.
        index = ItemManager.vip + 1;

        
        Debug.Log("index:" + index);
        


        // When the current level's reward is marked collected, only listReward[vip] is shown and
        // the paging buttons are hidden; Next and Previous also refuse to move in this state.
        if (PlayerPrefs.GetInt("CollectVip" + ItemManager.vip.ToString(), 0) == 1)
        {
            CheckCollectVip(index - 1);
            Debug.Log(PlayerPrefs.GetInt("CollectVip" + ItemManager.vip.ToString(),0));
            next.gameObject.SetActive(false);
            previous.gameObject.SetActive(false);
        }
        else
        {
            Show();
        }

        if (index == 1)
        {
            previous.transform.gameObject.SetActive(false);
        }

        if (index == 13 || index == 12)
        {
            index = 12;
            next.gameObject.SetActive(false);
        }
        
        UpdateVip();
    }

    private void OnDestroy()
    {
        ItemManager.isVipShow = false;
        Debug.Log(ItemManager.isVipShow);
    }

    public void ClickForDetail()
    {       
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        SingletonPopup<DialogInapp>.Instance.Show(3, true);
    }

    public void CheckCollectVip(int indexVip)
    {
        // Hides every reward, then shows the one at indexVip, which must lie within listReward.
        for (int k = 0; k < listReward.Length; k++)
        {
            listReward[k].SetActive(false);
        }
        listReward[indexVip].SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // DecodeData is re-read every frame, so points earned elsewhere refresh the bar without a
        // callback.
        if (vipPoint != DecodeData.Get(GAMESTATE.VIP_POINT, 0))
        {
            vipPoint = DecodeData.Get(GAMESTATE.VIP_POINT, 0);
            UpdateVip();
        }
    }

    public void UpdateVip()
    {
        if (ItemManager.vip < 12)
        {
            // For example, level 2 with 4 points needs 6 - 4 = 2 more points to reach level 3,
            // shows "4 / 6" and fills about 0.67; at 6 or more points the fill caps at 1.
            int requiedValue = _pointVipMax[ItemManager.vip] - vipPoint;
            requied.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_you_need_more_vip_point, requiedValue, ItemManager.vip + 1);
            txtProgress.text = vipPoint + " / " + _pointVipMax[ItemManager.vip];
            BPDebug.LogMessage("vipPoint=" + vipPoint, false);
            BPDebug.LogMessage("ItemManager.vip =" + ItemManager.vip, false);
            BPDebug.LogMessage("_pointVipMax[ItemManager.vip]=" + _pointVipMax[ItemManager.vip], false);
            {
                if (vipPoint >= _pointVipMax[ItemManager.vip])
                {
                    progressVip.fillAmount = 1;
                }
                else
                {
                    progressVip.fillAmount = ((float)vipPoint / _pointVipMax[ItemManager.vip]);
                }
            }
        }
        else
        {
            requied.text = string.Empty;
            progressVip.fillAmount = 1;
            txtProgress.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_max);
            helpBtn.gameObject.SetActive(false);
        }

        // The line marker shows only while the viewed page is the next level.
        if (index != ItemManager.vip + 1)
        {
            lineVip.SetActive(false);
        }
        else
        {
            lineVip.SetActive(true);
        }
    }

    private void Show()
    {
        if (index < 12)
        {
            next.gameObject.SetActive(true);
        }
        if (index > 1)
        {
            previous.gameObject.SetActive(true);
        }

        for (int i = 0; i < _contentVip.Length; i++)
        {
            _contentVip[i].SetActive(false);
        }

        // Caps index for a level-12 player, whose starting index is 13.
        if(index > 12)
        {
            index = 12;
        }

        titleVip.sprite = listSprVip[index];
        titleVip.SetNativeSize();
        _contentVip[index].SetActive(true);

        CheckCollectVip(index);

        if (index != ItemManager.vip + 1)
        {
            lineVip.SetActive(false);
        }
        else
        {
            lineVip.SetActive(true);
        }
    }

    private void Next()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // Paging is locked while the current level's reward is collected.
        if (PlayerPrefs.GetInt("CollectVip" + ItemManager.vip.ToString(), 0) == 1)
        {
            return;
        }
        index++;
        Debug.Log("index " + index);
        {
            previous.gameObject.SetActive(true);
            // Show only re-enables the paging buttons, so hiding them at either end has to happen
            // here.
            if (index >= 12)
            {
                next.gameObject.SetActive(false);
            }
        }
        Show();
    }

    private void Previous()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (PlayerPrefs.GetInt("CollectVip" + ItemManager.vip.ToString(), 0) == 1)
        {
            return;
        }
        index--;
        Debug.Log("index " + index);
        {
            next.gameObject.SetActive(true);
            if (index <= 1)
            {
                previous.gameObject.SetActive(false);
            }
        }
        Show();
    }

    private void Help()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        SingletonPopup<UIDialogHelpVip>.Instance.Show();
    }
}
