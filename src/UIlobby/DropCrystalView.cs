/*
 * Fires the Run trigger on its Animator each time Show is called.
 */
using UnityEngine;

public class DropCrystalView : Singleton<DropCrystalView>
{
    public Animator anim;

    public void Show()
    {
        anim.SetTrigger("Run");
    }
}
