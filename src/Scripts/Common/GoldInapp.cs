/*
 * Keeps the player's gold and crystal balances in DecodeData under GAMESTATE keys and mirrors them
 * onto two UI texts. Adding and spending go through UpdateGold and UpdateCrystal overloads, chosen
 * by the analytics reason type. On success, each overload writes the new balance, reports it to
 * AnalysticManager and refreshes the display. ShowGoldUp credits PvP gold and animates the gold
 * text from the old balance to the new one in a coroutine. While that coroutine runs,
 * UpdateDisplay leaves the gold text alone.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GoldInapp : Singleton<GoldInapp>
{
    public Text txtGold;
    public Text txtCrystal;
    public GameObject saleGold;
    public GameObject saleCrystal;

    /// <summary>
    /// Holds the running count-up animation, or null; UpdateDisplay skips the gold text while this
    /// is set.
    /// </summary>
    private Coroutine goldUp;

    private void OnEnable()
    {
        UpdateDisplay();
    }

    private int GetGold()
    {
        return DecodeData.Get(GAMESTATE.GOLD, 0);
    }

    private int GetCrystal()
    {
        return DecodeData.Get(GAMESTATE.CRYSTAl, 0);
    }

    public bool CheckGold(int amount)
    {
        return GetGold() >= amount;
    }

    public bool CheckCrystal(int amount)
    {
        return GetCrystal() >= amount;
    }

    public bool UpdateGold(int amount, CollectGold collectGold)
    {
        // Zero or negative amounts return false, and nothing is stored or logged.
        if (amount <= 0)
        {
            return false;
        }
        DecodeData.Set(GAMESTATE.GOLD, GetGold() + amount);
        Singleton<AnalysticManager>.Instance.CollectGold(collectGold, amount);
        UpdateDisplay();
        return true;
    }

    public bool UpdateGold(int amount, SpendGold spendGold)
    {
        // The sign is dropped, so -50 and 50 both spend 50; with a balance of 30 the check fails
        // and false is returned.
        int cost = Math.Abs(amount);
        if (!CheckGold(cost))
        {
            return false;
        }
        DecodeData.Set(GAMESTATE.GOLD, GetGold() - cost);
        Singleton<AnalysticManager>.Instance.SpendGold(spendGold, cost);
        UpdateDisplay();
        return true;
    }

    public bool UpdateCrystal(int amount, CollectCrystal collectCrystal)
    {
        if (amount <= 0)
        {
            return false;
        }
        DecodeData.Set(GAMESTATE.CRYSTAl, GetCrystal() + amount);
        Singleton<AnalysticManager>.Instance.CollectCrystal(collectCrystal, amount);
        UpdateDisplay();
        return true;
    }

    public bool UpdateCrystal(int amount, SpendCrystal spendCrystal)
    {
        int cost = Math.Abs(amount);
        if (!CheckCrystal(cost))
        {
            return false;
        }
        DecodeData.Set(GAMESTATE.CRYSTAl, GetCrystal() - cost);
        Singleton<AnalysticManager>.Instance.SpendCrystal(spendCrystal, cost);
        UpdateDisplay();
        return true;
    }

    public void ReceiveGoldLogin()
    {
        UpdateDisplay();
    }

    public void ShowGoldUp(int gold)
    {
        // The old balance is captured before crediting so the animation starts from it; if the
        // credit fails, no animation starts.
        int from = GetGold();
        if (!UpdateGold(gold, CollectGold.PvP))
        {
            return;
        }
        if (goldUp != null)
        {
            StopCoroutine(goldUp);
        }
        goldUp = StartCoroutine(CountGoldUp(from, GetGold()));
    }

    public void ActiveSpriteSale()
    {
        int itemSale = PlayerPrefs.GetInt("ItemSale");
        if (saleGold != null)
        {
            saleGold.SetActive(itemSale == (int)SalePackType.X2InappGold);
        }
        if (saleCrystal != null)
        {
            saleCrystal.SetActive(itemSale == (int)SalePackType.X2InappCrystal);
        }
    }

    private IEnumerator CountGoldUp(int from, int to)
    {
        const float duration = 1f;
        float time = 0f;
        while (time < duration)
        {
            time += Time.deltaTime;
            if (txtGold != null)
            {
                // On the last frame time / duration passes 1, but Lerp clamps it, so the text ends
                // exactly on the target.
                txtGold.text = Mathf.RoundToInt(Mathf.Lerp(from, to, time / duration)).ToString("n0");
            }
            yield return null;
        }
        goldUp = null;
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        if (txtGold != null && goldUp == null)
        {
            txtGold.text = GetGold().ToString("n0");
        }
        if (txtCrystal != null)
        {
            txtCrystal.text = GetCrystal().ToString("n0");
        }
    }
}
