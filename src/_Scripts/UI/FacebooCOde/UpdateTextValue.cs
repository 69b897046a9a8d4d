/*
 * Sets a TextMesh label at start to show a control setting: Touch or Drag from ItemManager.isDrag
 * when isDrag is set, otherwise Bottom or Center from ItemManager.isBottom.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpdateTextValue : MonoBehaviour
{
    public bool isDrag;
    public bool isBottom;
    public TextMesh mesh;

    // Start is called before the first frame update
    void Start()
    {
        UpdateText();
    }

    /// <summary>
    /// Start calls this only once, so it must be called again for the label to follow later changes
    /// to the static flags.
    /// </summary>
    public void UpdateText()
    {
        if (isDrag)
        {
            if (ItemManager.isDrag) mesh.text = "Touch";
            else mesh.text = "Drag";
        }
        else
        {
            if (ItemManager.isBottom) mesh.text = "Bottom";
            else mesh.text = "Center";
        }
    }
}
