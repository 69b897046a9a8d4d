/*
 * Writes ItemManager's total current star count into the text once, on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumStarView : MonoBehaviour
{

    public Text txtStar;
    void Start()
    {
        txtStar.text = Singleton<ItemManager>.Instance.GetAllCurrentStar().ToString();
    }

}
