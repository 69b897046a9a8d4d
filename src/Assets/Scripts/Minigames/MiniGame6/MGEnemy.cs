/*
 * An enemy that drifts at a constant velocity and tells its spawner to apply a penalty when
 * destroyed through Des.
 */
using UnityEngine;

public class MGEnemy : Enemy
{
    public Vector3 autoMoveSpeed;
    public MGSpawner parentSpawner;

    protected override void Awake()
    {
        // Set before base.Awake so the base setup already sees both flags.
        dontDestroy = enemyOld = true;
        base.Awake();
    }

    public override void Des()
    {
        base.Des();

        if (parentSpawner != null)
            parentSpawner.ApplyDeathPenalty();
    }

    protected override void Update()
    {
        base.Update();
        if (autoMoveSpeed != Vector3.zero)
            transform.position += autoMoveSpeed * Time.deltaTime;
    }
}
