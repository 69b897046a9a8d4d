/*
 * Shows VIP status in one of two modes, chosen by isLocalVip. In local mode the ImageChange shows
 * the current level, and Update re-applies it whenever ItemManager.vip differs from the value kept
 * in x. Otherwise Start unlocks tiers once: above level 0 it shows contentV1, above 3 contentV4,
 * and above 8 the first seven contentV9 entries; level 5 shows the first two.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipShow : MonoBehaviour
{
    public List<GameObject> contentV9;
    public GameObject contentV1, contentV4;
    public ImageChange showVip;
    public bool isLocalVip;
    private int x;

    // Start is called before the first frame update
    void Start()
    {
        if (isLocalVip == true)
        {
            showVip.ChangeImage(ItemManager.vip);
            x = ItemManager.vip;
        }
        else
        {
            if (ItemManager.vip > 0)
            {
                contentV1.SetActive(true);
            }
            if (ItemManager.vip > 3)
            {
                contentV4.SetActive(true);
            }
            if (ItemManager.vip > 8)
            {
                for (int i = 0; i < 7; i++)
                {
                    contentV9[i].SetActive(true);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (x != ItemManager.vip && isLocalVip == true)
        {
            showVip.ChangeImage(ItemManager.vip);
            x = ItemManager.vip;
        }
    }


}
