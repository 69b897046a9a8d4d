/*
 * Holds one emoji button's code and reads its Button and Image sprite from the same object in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Emotion : MonoBehaviour
{
    public Button button;
    public string code;
    public Sprite sprite;
    private void Awake()
    {
        this.button = GetComponent<Button>();
        this.sprite = GetComponent<Image>().sprite;
    }
}
