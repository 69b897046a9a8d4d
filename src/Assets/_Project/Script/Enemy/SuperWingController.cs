/*
 * On start, every listed ImageChange shows the wing image chosen by ItemManager's one-based super
 * wing index, and both frost effects turn on only for wing 3.
 */
using UnityEngine;

public class SuperWingController : MonoBehaviour
{
    public ImageChange[] imgWings;

    public GameObject FxFrostLeft;

    public GameObject FxFrostRight;

    private void Start()
    {
        for (int i = 0; i < imgWings.Length; i++)
        {
            imgWings[i].ChangeImage(Singleton<ItemManager>.Instance.GetSuperWingUsing() - 1);
        }
        if (Singleton<ItemManager>.Instance.GetSuperWingUsing() == 3)
        {
            FxFrostLeft.SetActive(value: true);
            FxFrostRight.SetActive(value: true);
        }
    }
}
