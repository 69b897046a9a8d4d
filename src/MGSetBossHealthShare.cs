/*
 * In the editor, when this active object's inspector values change, runs the boss's debug
 * health-share setup.
 */
using UnityEngine;

public class MGSetBossHealthShare : MonoBehaviour
{
    public bool activate;
    public MGBossController boss;

    void OnValidate()
    {
        if (MGUtils.isOnEditor && gameObject.activeInHierarchy)
        {
            if (boss == null)
            {
                // Uses the same GameObject's boss controller if none is assigned.
                boss = GetComponent<MGBossController>();
            }

            boss.DebugSetHealthShare();
        }
    }
}
