/*
 * On each enable, turns off vSync, which would otherwise override targetFrameRate, and caps the
 * frame rate at frameRate.
 */
using UnityEngine;

public class MGFrameRateLimit : MonoBehaviour
{
    public int frameRate = 60;

    private void OnEnable() {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = frameRate;
    }
}
