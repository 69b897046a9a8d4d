/*
 * Shows a dialog panel, first putting strContent into the text field when both are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MGBossDialog : MonoBehaviour
{
    public string strContent;
    public Text txtContent;
    public GameObject objUI;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Show()
    {
        // An empty strContent leaves whatever text the field already has.
        if (txtContent != null && !string.IsNullOrEmpty(strContent))
        {
            txtContent.text = strContent;
        }

        objUI.SetActive(true);
    }
}
