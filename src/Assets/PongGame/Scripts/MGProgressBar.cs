/*
 * Progress is the fill amount clamped to 0–1, and the label shows it rounded up as a percentage,
 * so 0.421 reads 43%.
 */
using UnityEngine;
using UnityEngine.UI;

public class MGProgressBar : MonoBehaviour {
    public Image imgFill;
    public Text txtPercentage;
    public float progress {
        get {
            return imgFill.fillAmount;
        }
        set {
            imgFill.fillAmount = Mathf.Clamp(value, 0, 1f);
            if (txtPercentage != null) {
                txtPercentage.text = Mathf.CeilToInt(imgFill.fillAmount * 100) + "%";
            }
        }
    }
}
