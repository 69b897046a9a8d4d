/*
 * Keeps the running score for the scene and shows it in a UI Text, with a localized title label
 * set once at start. Start resets the score to 0, and AddPoint changes it and refreshes the
 * display.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;
using DG.Tweening;

public class Score : Singleton<Score>
{
    public int score;

    public Text mesh;

    public Text txtScore;

    void Start()
    {
        score = 0;
        if (txtScore != null)
        {
            // Text comes from the localization key title_score with a colon appended.
            txtScore.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("title_score") + ":";

        }
        if (mesh != null)
        {
            mesh.text = score + "";
        }
    }

    public void UpdateScore()
    {
        if (mesh != null)
        {
            mesh.text = score + "";
        }
    }

    public void AddPoint(int point)
    {
        // Negative points lower the score; the total is not clamped.
        score += point;
        UpdateScore();
    }
}
