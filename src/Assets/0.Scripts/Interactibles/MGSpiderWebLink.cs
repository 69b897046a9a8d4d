/*
 * Each frame, while a player exists, stretches every line renderer from its own position to the
 * player.
 */
using DG.Tweening;
using UnityEngine;

public class MGSpiderWebLink : MonoBehaviour
{
    public LineRenderer[] lrs;

    void Update()
    {
        if (PlayerController.Instance !=null)
        {
            var target = PlayerController.Instance.transform.position;
            foreach(var lr in lrs)
            {
                lr.SetPosition(0, lr.transform.position);
                lr.SetPosition(1, target);
            }
        }
    }
}
