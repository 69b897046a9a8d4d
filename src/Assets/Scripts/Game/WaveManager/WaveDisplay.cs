/*
 * Shows a wave label that hides itself after showDuration seconds, and lets callers hide a loading
 * object.
 */
using System.Collections;
using UnityEngine;

public class WaveDisplay : Singleton<WaveDisplay>
{
    public TextMesh waveText;
    public GameObject loading;
    public float showDuration = 1.5f;

    public void HideLoading()
    {
        if (loading != null)
        {
            loading.SetActive(false);
        }
    }

    public void ShowWave(bool endless, int waveIndex, int waveLength)
    {
        // waveIndex is 0-based. Endless mode shows "WAVE 3", while other modes show a total, so
        // index 2 of 10 gives "WAVE 3/10".
        string text = endless ? "WAVE " + (waveIndex + 1) : "WAVE " + (waveIndex + 1) + "/" + (waveLength);
        if (waveText != null)
        {
            waveText.text = text;
            waveText.gameObject.SetActive(true);
        }
        // Cancels any hide still pending from an earlier wave, so the new label gets its full
        // showDuration.
        StopAllCoroutines();
        StartCoroutine(HideWave());
    }

    IEnumerator HideWave()
    {
        yield return new WaitForSeconds(showDuration);
        if (waveText != null)
        {
            waveText.gameObject.SetActive(false);
        }
    }
}
