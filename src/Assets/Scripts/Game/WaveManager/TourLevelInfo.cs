/*
 * Holds one tournament wave: the level resource name plus boss or enemy HP.
 */
using System;

[Serializable]
public class TourLevelInfo
{
    public string levelName;
    public float bossHP;
    public float enemyHP;
}
