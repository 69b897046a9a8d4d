/*
 * Shows a bet picker popup. Show lays out one of two button groups by the player's combat power,
 * stores the caller's callback and opens the popup. Each button records a stake and a currency and
 * asks the popup to hide. The stored values reach the callback through the delegate given to Hide.
 * ItemManager.fromChat is then set to true.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class PWMModePopup : SingletonPopup<PWMModePopup>
{
    public Transform[] groupPositions;
    public Transform[] group1Buttons;
    public Transform[] group2Buttons;
    public Button button1k;
    public Button button3k;
    public Button button10k;
    public Button button20k;
    public Button button4crystal;
    System.Action<int, BetType> callback;
    int bet = 0;
    BetType betType;

    /// <summary>
    /// Stakes are fixed per button: 1000, 3000, 10000 or 20000 gold, or 4 crystal.
    /// </summary>
    private void Start()
    {
        button1k.onClick.AddListener(delegate
        {
            this.OnClickBet(1000, BetType.Gold);
        });
        button3k.onClick.AddListener(delegate
        {
            this.OnClickBet(3000, BetType.Gold);
        });
        button10k.onClick.AddListener(delegate
        {
            this.OnClickBet(10000, BetType.Gold);
        });
        button20k.onClick.AddListener(delegate
        {
            this.OnClickBet(20000, BetType.Gold);
        });
        this.button4crystal.onClick.AddListener(delegate
        {
            this.OnClickBet(4, BetType.Crystal);
        });
    }

    public void Show(System.Action<int, BetType> callback)
    {
        // Below 70000 combat the first group is shown, so 69999 gets group 1 and 70000 gets group
        // 2.
        if (ItemManager.combatPower < 70000)
        {
            ShowGroup1Button();
        }
        else
        {
            ShowGroup2Button();
        }
        this.callback = callback;
        Show(null, true, null);
    }

    public void ShowGroup1Button()
    {
        for (int i = 0; i < group1Buttons.Length; i++)
        {
            // Button i moves to slot i, so groupPositions needs at least as many entries as the
            // group has buttons.
            group1Buttons[i].position = groupPositions[i].position;
            group1Buttons[i].gameObject.SetActive(true);
        }
    }


    public void ShowGroup2Button()
    {
        for (int i = 0; i < group2Buttons.Length; i++)
        {
            group2Buttons[i].position = groupPositions[i].position;
            group2Buttons[i].gameObject.SetActive(true);
        }
    }

    public void OnClickBet(int bet, BetType betType)
    {
        this.bet = bet;
        this.betType = betType;
        this.CallbackResult();
        ItemManager.fromChat = true;
    }

    void CallbackResult()
    {
        // Runs the callback from the delegate passed to Hide, using the stored bet and betType;
        // Show must have stored a callback before any button is clicked.
        Hide(
          delegate
          {
              this.callback(bet, betType);
          }
           );
    }
}
