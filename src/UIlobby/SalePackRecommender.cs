/*
 * Picks a sale pack at random, weighting each SalePackType value by how few times ItemManager
 * reports it shown.
 */
using System;

public class SalePackRecommender
{
    private const int MAX_SALE_SHOW = 3;

    public static readonly SalePackRecommender Instance = new SalePackRecommender();

    public SalePackType GetRecommendSalePack()
    {
        Array packs = Enum.GetValues(typeof(SalePackType));
        int[] weights = new int[packs.Length];
        int total = 0;
        for (int i = 0; i < packs.Length; i++)
        {
            int shown = Singleton<ItemManager>.Instance.GetCountSaleShow((int)packs.GetValue(i));
            // A pack shown 0 times gets weight 4, one shown 2 times gets 2, and one shown 3 or
            // more times gets 1, so no pack drops out of the draw.
            weights[i] = Math.Max(1, MAX_SALE_SHOW + 1 - shown);
            total += weights[i];
        }
        // The int Range excludes total. Subtracting the weights in order therefore drops pick
        // below zero inside exactly one pack's span: with weights 4, 2, 1 and pick 5, the second
        // pack is chosen.
        int pick = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < packs.Length; i++)
        {
            pick -= weights[i];
            if (pick < 0)
            {
                return (SalePackType)packs.GetValue(i);
            }
        }
        return (SalePackType)packs.GetValue(packs.Length - 1);
    }
}
