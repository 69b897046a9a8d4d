/*
 * Close control: when clicked, it tweens its parent, or itself when it has no parent, back to the
 * height recorded in Start over 0.3 s with an OutQuad ease. It also plays the click sound if a
 * SoundClick object exists.
 */
using DG.Tweening;
using UnityEngine;

public class ButonClose : MonoBehaviour
{
    public new TextMesh name;
    public TextMesh star;
    public TextMesh Endlesss;
    public TextMesh Level;
    public SpriteRenderer avatar;
    public TextMesh limit;
    public TextMesh power;
    public TextMesh Combat;
    public int space;
    private float hideY;

    void Start()
    {
        hideY = transform.parent != null ? transform.parent.position.y : transform.position.y;
    }

    private void OnMouseDown()
    {
        Transform show = transform.parent != null ? transform.parent : transform;
        show.DOMoveY(hideY, 0.3f).SetEase(Ease.OutQuad);
        if (GameObject.Find("SoundClick") != null)
        {
            GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
        }
    }
}
