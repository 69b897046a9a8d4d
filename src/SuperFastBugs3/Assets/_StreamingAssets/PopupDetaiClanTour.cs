    /*
     * Popup opened by the clan tour screen's detail button; Show and Hide pass straight through to
     * the base popup, with Show giving it null.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using Newtonsoft.Json;
    using ABIPlugins;

public class PopupDetaiClanTour : SingletonPopup<PopupDetaiClanTour>
    {

        public void Show()
        {
            Show(null);
        }

        public void Hide()
        {
            base.Hide();
        }
    }
