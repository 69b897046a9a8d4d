/*
 * Popup that sets the player's local progress beside a saved copy and reports the choice to a
 * callback. Start fills the current side from stored level, gold and crystals. SetData fills the
 * saved side from either plain fields or binary-string fields and shows the popup. Restore passes
 * true to the callback and Keep passes false, each after hiding.
 */
using ABIPlugins;
using System;
public class SavedGamePopup : SingletonPopup<SavedGamePopup>
{
    public GameStateItem oldGameStateItem;

    public GameStateItem currentGameStateItem;

    private System.Action<bool> callback;

    private void Start()
    {
        // Each stored value defaults to 1 when absent.
        int info = DecodeData.Get(GAMESTATE.LEVEL, 1);
        int info2 = DecodeData.Get(GAMESTATE.GOLD, 1);
        int info3 = DecodeData.Get(GAMESTATE.CRYSTAl, 1);
        currentGameStateItem.SetInfo(info, info2, info3);
    }

    public void Show()
    {
        Show(null, true, null);
    }

    public void SetData(SyncData oldData, Action<bool> callback)
    {
        this.callback = callback;
        // Only LevelDC is tested, so when it is set, goldDC and CrystalDC are expected to hold
        // binary digit strings as well.
        if (string.IsNullOrEmpty(oldData.LevelDC))
        {
            oldGameStateItem.SetInfo(oldData.level, oldData.gold, oldData.crystals);
        }
        else
        {
            oldGameStateItem.SetInfo(CoventInt(oldData.LevelDC), CoventInt(oldData.goldDC), CoventInt(oldData.CrystalDC));
        }
        Show(null, true, null);
    }

    private int CoventInt(string Scode)
    {
        // Parses a base-2 string, subtracts 5 and divides by 32 with integer truncation; e.g.
        // "1000101" is 69, and (69 − 5) / 32 = 2. Values under 37 give 0 by truncation or by the
        // clamp below, and characters other than 0 and 1 make Convert.ToInt64 throw.
        long value = Convert.ToInt64(Scode, 2);
        int num = (int)((value - 5) / 32);
        if (num < 0)
        {
            num = 0;
        }
        return num;
    }

    public void OnClickRestore()
    {
        // The callback goes to Hide as its completion action; a null callback is skipped.
        Hide(delegate
        {
            if (callback != null)
            {
                callback.Invoke(obj: true);
            }
        });
    }

    public void OnClickKeep()
    {
        Hide(delegate
        {
            if (callback != null)
            {
                callback.Invoke(obj: false);
            }
        });
    }
}
