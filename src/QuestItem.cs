/*
 * Holds UI references for one quest row; on iPad it resizes the row, progress bar and name text to
 * fixed sizes.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestItem : MonoBehaviour
{
    public RectTransform rectQuest, rectProgress;
    public Text txtNameQuest;
    public Button btnClaim;
    public Text txtClaim;
    public Image imgProgress;
    public Animator animClaim;

    void Start () {
        if (ItemManager.isIpad)
        {
            rectQuest.sizeDelta = new Vector2(940, 100);
            rectProgress.sizeDelta = new Vector2(600, 12);
            txtNameQuest.GetComponent<RectTransform>().sizeDelta = new Vector2(700, 57);
        }
	}
}
