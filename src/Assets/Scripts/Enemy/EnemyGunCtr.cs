/*
 * Links shot, animator and EnemyFly: Next advances the teleport route, SetAnim sets the animator's
 * Attack integer, StartShot fires.
 */
using UnityEngine;

public class EnemyGunCtr : MonoBehaviour
{
    public UbhLinearShot ubhShot;
    public Animator anim;
    public EnemyFly enemFly;

    public void Next()
    {
        enemFly.MoveTele();
    }

    public void SetAnim(int index)
    {
        anim.SetInteger("Attack", index);
    }

    public void StartShot()
    {
        ubhShot.Shot();
    }
}
