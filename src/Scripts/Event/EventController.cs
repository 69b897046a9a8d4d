/*
 * Drives the event button and the RentOrLiveOps button. Start wires both buttons, runs a one-time
 * boss update and caches the localized day suffix. Update then polls the static TimeEvent status
 * and seconds every frame to pick the event sprite, allow clicks and write the countdown. An
 * allowed event click checks the Facebook login and the campaign level, then chains an event-info
 * request and an award request before loading the Event scene.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class EventController : MonoBehaviour
{
    public static EventController instance;

    public Sprite Eventstart;
    public Sprite BeforeEvent;
    public Sprite AfterEvent;
    public Text txtDay, txtMinute;
    public int Totalsecond;
    public int minutes, housr, day;
    public Button btnEvent;
	public Button btnRentOrLiveOps;
    /// <summary>
    /// Set to true only for status 2 or 3 in Update, and nothing in this class sets it back;
    /// ClickEvent ignores clicks until it is true.
    /// </summary>
    bool IsClickEvent = false;
    Image imgEvent;

	string strDay;
	private void Awake() { instance = this; }
	void Start()
    {
		btnRentOrLiveOps.onClick.AddListener(ClickRentOrLiveOps);
		imgEvent = btnEvent.GetComponent<Image>();
        btnEvent.onClick.AddListener(ClickEvent);
        Updateboss_V2();
		strDay = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_event_day, string.Empty, null);
	}
    public void Updateboss_V2()
    {
        // The checkupdate_v2 flag makes UpdateValueBoss run once per PlayerPrefs store; after the
        // first run the flag is 1 and later calls do nothing.
        if (PlayerPrefs.GetInt("checkupdate_v2", 0) == 0)
        {
            Singleton<ItemManager>.Instance.UpdateValueBoss();
            PlayerPrefs.SetInt("checkupdate_v2", 1);
        }

    }
    // Update is called once per frame
    void Update()
    {
		// The button shows when ItemManager.isCheckRentGun is set and the rent pack flag is 1, or
		// when the live ops flag is 1. The activeInHierarchy check avoids calling SetActive(true)
		// every frame.
		if ((ItemManager.isCheckRentGun && GAMESTATE._has_rentpack == 1 )|| GAMESTATE.hasLiveOps == 1)
        {
            if (!btnRentOrLiveOps.gameObject.activeInHierarchy)
                btnRentOrLiveOps.gameObject.SetActive(true);
        }
        else
            btnRentOrLiveOps.gameObject.SetActive(false);

		// Status 0 hides the event button and skips all sprite and countdown work for this frame.
		if (TimeEvent.status == 0)
        {
            btnEvent.gameObject.SetActive(false);
            return;
        }
        else
        {
            if (!btnEvent.gameObject.activeInHierarchy)
                btnEvent.gameObject.SetActive(true);
        }
        // Status 1 shows BeforeEvent without allowing clicks, and SetNativeSize resizes the image
        // to fit each sprite. A nonzero status other than 1 to 3 keeps the last sprite but still
        // updates the countdown.
        if (TimeEvent.status == 1)
        {
            imgEvent.sprite = BeforeEvent;
            imgEvent.SetNativeSize();
        }
        else if (TimeEvent.status == 2)
        {
            imgEvent.sprite = Eventstart;
            imgEvent.SetNativeSize();
            IsClickEvent = true;
        }
        else if (TimeEvent.status == 3)
        {
            imgEvent.sprite = AfterEvent;
            imgEvent.SetNativeSize();
            IsClickEvent = true;
        }
        // Splits the remaining seconds into whole days, hours and minutes, dropping the leftover
        // seconds. For 93784: day = 1, housr = (93784 - 86400) / 3600 = 2, minutes = (7384 - 7200)
        // / 60 = 3.
        Totalsecond = TimeEvent.seconds;
        day = Totalsecond / (24 * 60 * 60);
        housr = (Totalsecond - day * (24 * 60 * 60)) / 3600;
        minutes = (Totalsecond - day * (24 * 60 * 60) - housr * 3600) / 60;

        // With at least one day left, only txtDay is written, as the day count followed by strDay.
        // Otherwise txtDay is cleared and txtMinute shows hours and minutes, each padded to two
        // digits by hand, so 3900 seconds gives 01:05.
        if (day > 0)
        {
            txtDay.text = string.Format("{0}" + strDay, day.ToString());
        }
        else
        {
            txtDay.text = null;
            if (housr >= 10)
            {
                if (minutes >= 10)
                {
                    txtMinute.text = string.Format("{0}:{1}", housr.ToString(), minutes.ToString());
                }
                else if (minutes < 10)
                {
                    txtMinute.text = string.Format("{0}:0{1}", housr.ToString(), minutes.ToString());
                }
            }
            else if (housr < 10)
            {
                if (minutes >= 10)
                {
                    txtMinute.text = string.Format("0{0}:{1}", housr.ToString(), minutes.ToString());
                }
                else if (minutes < 10)
                {

                    txtMinute.text = string.Format("0{0}:0{1}", housr.ToString(), minutes.ToString());
                }
            }
        }
    }
	private void ClickRentOrLiveOps()
	{
		// The rent pack popup wins when both flags are 1. The button is hidden after the click,
		// but Update shows it again on the next frame while its conditions still hold.
		if (GAMESTATE._has_rentpack == 1)
			ABIPlugins.SingletonPopup<UIRentGun>.Instance.Show();
		else if (GAMESTATE.hasLiveOps == 1)
			ABIPlugins.SingletonPopup<UILiveOps>.Instance.Show();

		btnRentOrLiveOps.gameObject.SetActive(false);
	}
	public void ClickEvent()
    {
        Debug.Log("Vaof ddaay"+ IsClickEvent);
        Debug.Log(TimeEvent.status + "time status");
        if (IsClickEvent) {
            if (GameObject.Find("SoundClick") != null)
            {
                GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
            }
            Debug.Log(TimeEvent.status + "time status");
            ItemManager.isLoginFBInvite = false;
            if (FB.IsLoggedIn)
            {
                // Players below campaign level 4 get a localized message built with the value 3
                // and never reach the event.
                if (DecodeData.Get(GAMESTATE.LEVEL, 0) < 4)
                {
					ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 3, null), null, null, string.Empty);
                    return;
                }
                
                if (!GAMESTATE.GetEvent)
                {
                    int CheckEvent = PlayerPrefs.GetInt("CheckEvent");
                    if (TimeEvent.status == 3)
                    {
                        Debug.Log("Vaof ddaay");
                        ItemManager.isHome = false;
                        // Requests event info, then requests the award inside that callback. The
                        // award result goes to GAMESTATE.CheckClamGive before the Event scene
                        // loads, so the scene loads only after both callbacks have run.
                        DungRequestBehaviour.mGetInforEvent.RequestEventInfoRequest(delegate (bool callback)
                        {
                            DungRequestBehaviour.mGetAwardEvent.RequestAwardEvent(delegate (int callback1)
                            {
                                GAMESTATE.CheckClamGive = callback1;
                                Singleton<WaitScene>.Instance.LoadScene("Event");
                            });
                        });
                    }
                    else
                    {
                        Debug.Log("Vaof ddaay");
                        ItemManager.isHome = false;
                        DungRequestBehaviour.mGetInforEvent.RequestEventInfoRequest(delegate (bool callback)
                        {
                            DungRequestBehaviour.mGetAwardEvent.RequestAwardEvent(delegate (int callback1)
                            {
                                GAMESTATE.CheckClamGive = callback1;
                                Singleton<WaitScene>.Instance.LoadScene("Event");
                            });
                        });
                    }
                }
                else
                {
                    Debug.Log("LOgin");
                    ItemManager.isHome = false;
                    DungRequestBehaviour.mGetInforEvent.RequestEventInfoRequest(delegate (bool callback)
                    {
                        DungRequestBehaviour.mGetAwardEvent.RequestAwardEvent(delegate (int callback1)
                        {
                            GAMESTATE.CheckClamGive = callback1;
                            Singleton<WaitScene>.Instance.LoadScene("Event");
                        });
                    });
                }
            }
            else
            {
				ABIPlugins.SingletonPopup<PopupLoginFB>.Instance.Show();
            }
        }
    }
}
