/*
 * Tracks a 600-second cooldown on real time since startup, starting in Awake and restarting on
 * ResetCooldown; IsCooldownPassed needs strictly more than 600 s.
 */
using UnityEngine;

public class EndgameBonusController : MonoBehaviour
{
    public const int COOLDOWN_TIME = 600; // second

    private float lastShowVideoTime;

    private void Awake()
    {
        lastShowVideoTime = Time.realtimeSinceStartup;
    }

    public void ResetCooldown()
    {
        lastShowVideoTime = Time.realtimeSinceStartup;
    }

    public bool IsCooldownPassed()
    {
        return Time.realtimeSinceStartup - lastShowVideoTime > COOLDOWN_TIME;
    }
}
