/*
 * Animates a gold text counting from one value to another over duration seconds. AutoRunDouble
 * counts from half of GameManager.goldMake up to it, using integer division, so 101 starts at 50.
 * RunDouble counts from the amount up to twice it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GoldDoubleView : Singleton<GoldDoubleView>
{
    public Text txtGold;
    public float duration = 1f;

    public void AutoRunDouble()
    {
        Run(GameManager.goldMake / 2, GameManager.goldMake);
    }

    public void RunDouble()
    {
        Run(GameManager.goldMake, GameManager.goldMake * 2);
    }

    void Run(int from, int to)
    {
        // Stops any roll still running so two coroutines never write the text at once.
        StopAllCoroutines();
        StartCoroutine(Roll(from, to));
    }

    IEnumerator Roll(int from, int to)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            SetText(Mathf.RoundToInt(Mathf.Lerp(from, to, t / duration)));
            yield return null;
        }
        // The loop exits before t reaches duration, so the exact target is written last.
        SetText(to);
    }

    void SetText(int value)
    {
        if (txtGold != null) txtGold.text = value.ToString("n0");
    }
}
