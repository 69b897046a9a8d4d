/*
 * Static per-ImpactType counters with configured caps. Init zeroes the counts and loads the caps
 * from the game config when none are loaded yet. AddImpact and RemoveImpact move a count up and
 * down, and isMaxImpactCount reports whether the count has reached its cap.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGEffectManager
{
    public static Dictionary<ImpactType, int> impactCount =
        new Dictionary<ImpactType, int>();
    public static Dictionary<ImpactType, int> impactCountMax =
        new Dictionary<ImpactType, int>();

    public static void Init()
    {
        impactCount.Clear();
        impactCount[ImpactType.BulletImpact] = 0;
        impactCount[ImpactType.DeadExplosion] = 0;
        // Caps are read from the config only while the dictionary is empty, so later Init calls
        // reset the counts only.
        if (impactCountMax == null || impactCountMax.Count == 0)
        {
            impactCountMax.Clear();
            for (int i = 0; i < GameManager.configGame["maxImpactCount"].Count; i++)
            {
                string key = GameManager.configGame["maxImpactCount"].GetKeyByIndex(i);
                // Each config key must be the name of an ImpactType, or Enum.Parse throws.
                impactCountMax[(ImpactType)System.Enum.Parse(typeof(ImpactType), key)] = GameManager.configGame["maxImpactCount"][key].ToInt();
            }
        }
    }

    public static bool isMaxImpactCount(ImpactType iType)
    {
        // Throws KeyNotFoundException when iType has no count or no cap. After Init, counts exist
        // only for BulletImpact and DeadExplosion.
        return impactCount[iType] >= impactCountMax[iType];
    }

    public static void AddImpact(ImpactType iType)
    {
        impactCount[iType]++;
    }

    public static void RemoveImpact(ImpactType iType)
    {
        impactCount[iType]--;
    }
}
