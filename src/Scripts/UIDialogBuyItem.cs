/*
 * Confirmation popup for buying an item with gold: Show sets the item picture and price and stores
 * the yes and no actions, and the two click handlers run the matching action once the popup has
 * hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ABIPlugins;
using System;

public class UIDialogBuyItem : SingletonPopup<UIDialogBuyItem>
{
    public Text txtGold;

    public Image imgItem;
    public List<Sprite> listSprItem;
    public List<Sprite> listSprBomb;
    private Action YesAction;
    private Action NoAction;

    public void Show(int item, int gold, Action OnYesAction, Action OnNoAction = null , int typeBomb = 0)
    {
        YesAction = OnYesAction;
        NoAction = OnNoAction;

        imgItem.sprite = listSprItem[item];
        // A non-zero typeBomb replaces the item sprite with listSprBomb[typeBomb], and
        // listSprItem[item] is still read first, so item must be a valid index.
        if(typeBomb != 0)
        {
            imgItem.sprite = listSprBomb[typeBomb];
        }
        imgItem.SetNativeSize();

        txtGold.text = gold.ToString("n0");

        Show();
    }

    public void OnClickNo()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The stored action runs inside the hide callback, after the popup is gone; a null no
        // action is skipped.
        Hide(() => {
            if (NoAction != null)
            {
                NoAction();
            }
        });
    }

    public void OnClickYes()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // A null yes action is skipped; the actions stay stored until the next Show replaces them.
        Hide(() => {
            if (YesAction != null)
            {
                YesAction();
            }
        });
    }
}
