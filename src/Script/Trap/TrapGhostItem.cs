/*
 * Each enabled ghost shrinks to half size, rises six units over 10 seconds and returns over
 * another 10, while Update spins its parent 3 degrees every frame. On return it increments
 * TrapGhostFly.countHide and triggers Hide when the count is exactly three, then shrinks to
 * nothing and disables itself.
 */
using DG.Tweening;
using UnityEngine;
public class TrapGhostItem : MonoBehaviour
{
    public Transform parent;

    public Transform child;

    private void OnEnable()
    {
        MoveChild();
    }

    private void MoveChild()
    {
        child.DOScale(0.5f, 0.5f);
        child.DOLocalMoveY(6f, 10f).SetEase(Ease.Linear).OnComplete(delegate
        {
            child.DOLocalMoveY(0f, 10f).SetEase(Ease.Linear).OnComplete(delegate
            {
                TrapManager.instance.trapGhost.countHide++;
                if (TrapManager.instance.trapGhost.countHide == 3)
                {
                    TrapManager.instance.trapGhost.Hide();
                }
                child.DOScale(0f, 0.5f).OnComplete(delegate
                {
                    base.gameObject.SetActive(value: false);
                });
            });
        });
    }

    private void Update()
    {
        parent.localEulerAngles += new Vector3(0f, 0f, -3f);
    }
}
