/*
 * Lets the player spend gold in the menu on five booster types and six spaceship items, and shows
 * how many of each they own. Start subscribes each of the 11 buttons to its own purchase handler
 * and fills the count labels. Each handler asks GoldInapp whether the fixed price is affordable,
 * deducts it, adds one to the matching count and then redraws every label. Booster counts live in
 * ItemManager's static fields and are also passed to its UpdateNum methods. Spaceship counts are
 * kept only in PlayerPrefs under keys NumSpaceship2 to NumSpaceship7.
 */
using UnityEngine;
using DG.Tweening;

public class ItemController : MonoBehaviour
{
    /// <summary>
    /// Each label shows a count as "X" followed by the number, for example "X3".
    /// </summary>
    public TextMesh power;
    public TextMesh super;
    public TextMesh heath;
    public TextMesh boom;
    public TextMesh shied;
    public TextMesh spaceShip2;
    public TextMesh spaceShip3;
    public TextMesh spaceShip4;
    public TextMesh spaceShip5;
    public TextMesh spaceShip6;
    public TextMesh spaceShip7;
    /// <summary>
    /// Each button's OnClickButton event is wired to one purchase handler in Start.
    /// </summary>
    public EventClickButton btnPower;
    public EventClickButton btnSuper;
    public EventClickButton btnHeath;
    public EventClickButton btnBoom;
    public EventClickButton btnShied;

    public EventClickButton btnSpaceship2;
    public EventClickButton btnSpaceship3;
    public EventClickButton btnSpaceship4;
    public EventClickButton btnSpaceship5;
    public EventClickButton btnSpaceship6;
    public EventClickButton btnSpaceship7;

    /// <summary>
    /// Booster prices in gold: power 1000, super 2000, life 5000, bomb 4000, shield 3000.
    /// </summary>
    const int goldPower = 1000;
    const int goldSuper = 2000;
    const int goldHeath = 5000;
    const int goldBoom = 4000;
    const int goldShied = 3000;

    /// <summary>
    /// Spaceship prices rise with the number: 500, 1000, 1500, 2000, 3000 and 4000 gold.
    /// </summary>
    const int goldSpaceship2 = 500;
    const int goldSpaceship3 = 1000;
    const int goldSpaceship4 = 1500;
    const int goldSpaceship5 = 2000;
    const int goldSpaceship6 = 3000;
    const int goldSpaceship7 = 4000;
    // Start is called before the first frame update
    void Start()
    {
        // Handlers are attached here, so clicks do nothing until Start has run.
        btnPower.OnClickButton += HandClickPower;
        btnSuper.OnClickButton += HandClickSuper;
        btnHeath.OnClickButton += HandClickHeath;
        btnBoom.OnClickButton += HandClickBoom;
        btnShied.OnClickButton += HandClickShied;

        btnSpaceship2.OnClickButton += HandClickSpaceship2;
        btnSpaceship3.OnClickButton += HandClickSpaceship3;
        btnSpaceship4.OnClickButton += HandClickSpaceship4;
        btnSpaceship5.OnClickButton += HandClickSpaceship5;
        btnSpaceship6.OnClickButton += HandClickSpaceship6;
        btnSpaceship7.OnClickButton += HandClickSpaceship7;
        UpdateTextItem();
    }
    /// <summary>
    /// Rewrites all 11 labels from the current counts, so every handler calls it after a purchase.
    /// </summary>
    void UpdateTextItem()
    {
        power.text = "X" + ItemManager.numPower;
        super.text = "X" + ItemManager.numSuper;
        heath.text = "X" + ItemManager.numLife;
        boom.text = "X" + ItemManager.numBoom;
        shied.text = "X" + ItemManager.numShield;
        // A spaceship key that has never been written reads as 0, so the label shows "X0".
        spaceShip2.text = "X" + PlayerPrefs.GetInt("NumSpaceship2", 0);
        spaceShip3.text = "X" + PlayerPrefs.GetInt("NumSpaceship3", 0);
        spaceShip4.text = "X" + PlayerPrefs.GetInt("NumSpaceship4", 0);
        spaceShip5.text = "X" + PlayerPrefs.GetInt("NumSpaceship5", 0);
        spaceShip6.text = "X" + PlayerPrefs.GetInt("NumSpaceship6", 0);
        spaceShip7.text = "X" + PlayerPrefs.GetInt("NumSpaceship7", 0);
    }
    void HandClickPower()
    {
        // The price is taken only when CheckGold passes; otherwise the click changes nothing.
        if (GoldInapp.Instance.CheckGold(goldPower))
        {
            // A negative amount deducts the price and tags the spend as ItemInGame.
            GoldInapp.Instance.UpdateGold(-goldPower, SpendGold.ItemInGame);
            ItemManager.numPower++;
            // The static count is incremented first, then ItemManager is told about the change
            // with false.
            ItemManager.Instance.UpdateNumPower(false);
            UpdateTextItem();
        }
    }

    void HandClickSuper()
    {
        if (GoldInapp.Instance.CheckGold(goldSuper))
        {
            GoldInapp.Instance.UpdateGold(-goldSuper, SpendGold.ItemInGame);
            ItemManager.numSuper++;
            ItemManager.Instance.UpdateNumSuper(false);
            UpdateTextItem();
        }
    }
    void HandClickHeath()
    {
        if (GoldInapp.Instance.CheckGold(goldHeath))
        {
            GoldInapp.Instance.UpdateGold(-goldHeath, SpendGold.ItemInGame);
            ItemManager.numLife++;
            ItemManager.Instance.UpdateNumLife(false);
            UpdateTextItem();
        }
    }
    void HandClickBoom()
    {
        if (GoldInapp.Instance.CheckGold(goldBoom))
        {
            GoldInapp.Instance.UpdateGold(-goldBoom, SpendGold.ItemInGame);
            ItemManager.numBoom++;
            ItemManager.Instance.UpdateNumBoom(false);
            UpdateTextItem();
        }
    }
    void HandClickShied()
    {
        if (GoldInapp.Instance.CheckGold(goldShied))
        {
            GoldInapp.Instance.UpdateGold(-goldShied, SpendGold.ItemInGame);
            ItemManager.numShield++;
            ItemManager.Instance.UpdateNumShield(false);
            UpdateTextItem();
        }
    }
    /// <summary>
    /// Buys one spaceship 2 for 500 gold.
    /// </summary>
    void HandClickSpaceship2()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship2))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship2, SpendGold.ItemInGame);
            // The stored count is read with a default of 0 and written back one higher; the first
            // purchase stores 1.
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2",0) + 1);
            UpdateTextItem();
        }
    }
    /// <summary>
    /// Same flow as spaceship 2, at 1000 gold under key NumSpaceship3.
    /// </summary>
    void HandClickSpaceship3()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship3))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship3, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
            UpdateTextItem();
        }
    }
    /// <summary>
    /// Same flow at 1500 gold under key NumSpaceship4.
    /// </summary>
    void HandClickSpaceship4()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship4))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship4, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
            UpdateTextItem();
        }
    }
    /// <summary>
    /// Same flow at 2000 gold under key NumSpaceship5.
    /// </summary>
    void HandClickSpaceship5()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship5))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship5, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
            UpdateTextItem();
        }
    }
    /// <summary>
    /// Same flow at 3000 gold under key NumSpaceship6.
    /// </summary>
    void HandClickSpaceship6()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship6))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship6, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
            UpdateTextItem();
        }
    }
    /// <summary>
    /// Same flow at 4000 gold under key NumSpaceship7; with 3500 gold, CheckGold is expected to
    /// refuse and the count stays unchanged.
    /// </summary>
    void HandClickSpaceship7()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship7))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship7, SpendGold.ItemInGame);
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
            UpdateTextItem();
        }
    }
}
