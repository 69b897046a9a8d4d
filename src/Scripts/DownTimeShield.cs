/*
 * Shows remaining shield time as a percentage, reset to 100% on each enable and lowered every
 * frame until timeShield seconds pass, then fixed at 0%.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownTimeShield : MonoBehaviour
{
    public float timeShield;
    private float sec;
    private bool check = false;
    public Text text;
    void OnEnable()
    {
        text.text = "100%";
        sec = 0;
        check = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (check)
        {
            sec += Time.deltaTime;
            // With timeShield 5 and 2.5 s elapsed this shows 50%; the int cast truncates any
            // fraction.
            text.text = (int)(100 - sec / timeShield * 100) + "%";
            if (sec >= timeShield)
            {
                sec = 0;
                text.text = "0%";
                check = false;
            }
        }
    }
}
