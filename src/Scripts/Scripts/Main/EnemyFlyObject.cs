/*
 * A plain data class, not marked Serializable, with public fields only and no logic. It holds two
 * Vector3 path arrays, an int index array, and many flags, durations, delays and speeds, so their
 * meaning comes entirely from the code that reads them. isNewApear is an int, unlike the bool
 * fields around it.
 */
using UnityEngine;

public class EnemyFlyObject
{
    public Vector3[] paths;
    public bool loopPath;
    public bool isCuver;
    public float durationMove;
    public bool hitTofly;
    public float durationHit;
    public bool jumpToChar;
    public float delayJump;
    public bool moveToChar;
    public float durationMoveToChar;
    public bool newType;
    public float delayTimeStart;
    public bool isSquidMove;
    public float timeDelayMoveSquid;
    public float durationSquidMove;
    public float durationBetweentSquidMove;
    public bool isMoveRound;
    public bool isLoopMoveAroud;
    public float delayStartMoveAround;
    public float delayNextMoveAround;
    public float nextSwad;
    public bool isSwapped;
    public bool isMoveType2;
    public float durationNextPointV2;
    public float durationTransit;
    public float durationMove2;
    public float speedMove2;
    public Vector3[] pathsV2;
    public int isNewApear;
    public bool isSwappedEnemy;
    public float durationSwap;
    public int totalPointSwapp;
    /// <summary>
    /// Nothing here ties the length of this array to totalPointSwapp; the two can differ.
    /// </summary>
    public int[] pathsPointSwap;
    public int idSwapp;
    public bool isTeleEnemy;
    public float timeBetwenMove;
    public float durationMoveTele;
    public float flyEndless;
}
