/*
 * Unity component holding only two float durations, editable in the Inspector.
 */
using UnityEngine;

public class BattleTimeline : MonoBehaviour {
    public float freeDuration, countdownDuration;
}
