/*
 * Offers the current live-ops item for crystals. Start copies price, PlayerPrefs key and id from
 * Rentmanager's current item and shows the matching listLiveOps entry. BuyLiveOps asks for
 * confirmation and, on yes, spends the crystals, sets that PlayerPrefs key to 1, logs an analytics
 * event and clears GAMESTATE.hasLiveOps.
 */
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using Facebook.Unity;
using Firebase.Analytics;

public class UILiveOps : SingletonPopup<UILiveOps>
{
    public Text price, name;
    public Image avatar;
    public Button btnClose;
    int _price;
    string reference;
    int id;
    public FullLiveOps[] listLiveOps;

    void Start()
    {
        btnClose.onClick.AddListener(() => { Hide(); });
        // These values are read once in Start; later changes to Rentmanager's current item are not
        // picked up while this popup lives.
        _price = Rentmanager.instance.currentLiveOps.price;
        reference = Rentmanager.instance.currentLiveOps.reference;
        id = Rentmanager.instance.currentLiveOps.id;
        // id is 1-based: id 1 selects listLiveOps[0].
        name.text = listLiveOps[id - 1]._name;
        listLiveOps[id - 1]._obj.SetActive(true);
    }

    public void BuyLiveOps()
    {
        // Without enough crystals, the dialog's yes opens the in-app purchase popup instead.
        if (Singleton<GoldInapp>.Instance.CheckCrystal(_price))
        {
            ShowDialog(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_rent_buy), delegate
            {
                Singleton<GoldInapp>.Instance.UpdateCrystal(-_price, SpendCrystal.LiveOps);
                PlayerPrefs.SetInt(reference, 1);

                FirebaseAnalytics.LogEvent(
          "LiveOps",
          "parameter",
          0);

                GAMESTATE.hasLiveOps = 0;
                // The success message appears only after this popup has hidden.
                Hide(() =>
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_success));
                });
            });
        }
        else
        {
            ShowDialog(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), delegate
            {
                InApp();
            });
        }
    }

    public void InApp()
    {
        SingletonPopup<DialogInapp>.Instance.Show(3, false);
    }

    public void ShowDialog(string mes, System.Action YesAction)
    {
        SingletonPopup<DialogConfirm>.Instance.Show(mes, YesAction);
    }

    public void Show()
    {
        Show(null, true, null);
    }
}
