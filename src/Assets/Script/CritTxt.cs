/*
 * Pooled floating label: SetText shows the text prefixed with "!", moves it up one unit over 0.7
 * seconds with DOTween, then despawns it back to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class CritTxt : MonoBehaviour
{

    private Transform mTransform;
    void Awake()
    {
        mTransform = transform;
    }

    public void SetText(string txt)
    {
        GetComponent<TextMesh>().text = "!" + txt;
        mTransform.DOMoveY(mTransform.position.y + 1, 0.7f).OnComplete(EndShow);
    }

    void  EndShow()
    {
        PoolUtils.Despawn(mTransform);
    }

}
