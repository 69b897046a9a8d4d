/*
 * Serializable wave entry with a level, a wave and a boss flag, turned into a level resource path.
 */
using UnityEngine;

public class PvPLevelData
{
    public int L;
    public int W;
    public bool B;

    /// <summary>
    /// Boss entries use their own folder, e.g. L=8, W=2 gives "DataBossCampaign/LevelBoss8-2".
    /// </summary>
    public string ToLevelNamePath()
    {
        if(B)
        {
            return string.Format("DataBossCampaign/LevelBoss{0}-{1}", L, W);
        }
        else
        {
            return string.Format("Level{0}-{1}", L, W);
        }
    }
}
