/*
 * Spawns a configured boss variant. It writes HP and multipliers into the prefab's
 * MGBossController, instantiates the prefab under this object, and gives the copy an
 * MGAttachExistance targeting this object. It then adjusts the copy by disabling listed shots and
 * overriding bullet settings on shots found by path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One override for a shot found by path under the spawned boss; a bulletNum of 0 or below and
/// negative speeds, such as the -1 defaults, leave the shot's own values.
/// </summary>
[System.Serializable]
public class MGBossVariant_ShotSetting
{
    public string path;
    public int bulletNum;
    public float bulletSpeed = -1;
    public float acceSpeed = -1;
}

public class MGBossVariant : MonoBehaviour
{
    public float maxHP;
    public float healthMult;
    public float bulletSpeedMult;
    public float animSpeedMult;
    [Tooltip("Disable shots on load")]
    public List<MGListInt> disabledShots;
    public GameObject prefab;
    public MGBossVariant_ShotSetting[] shotSettings;

    void Awake()
    {
        // These values are written to the prefab's controller before Instantiate, so the copy is
        // created with them.
        var bossController = prefab.GetComponentInChildren<MGBossController>();

        bossController.hp = maxHP;

        bossController.healthMult = healthMult;

        bossController.animSpeedMult = animSpeedMult;
        bossController.bulletSpeedMult = bulletSpeedMult;

        var obj = Instantiate(prefab);
        obj.transform.SetParent(transform);
        // Placed at the local origin of this object.
        obj.transform.localPosition = Vector3.zero;

        var existChecker = obj.AddComponent<MGAttachExistance>();
        existChecker.target = gameObject;

        if (disabledShots != null)
        {
            bossController = obj.GetComponentInChildren<MGBossController>();
            // InitTmpDisabledShots runs before any entry is added. List index i feeds
            // tmpDisabledShots[i], and null entries are skipped.
            bossController.InitTmpDisabledShots();

            for (int i = 0; i < disabledShots.Count; i++)
            {
                if (disabledShots[i] != null)
                    foreach (var phaseDisable in disabledShots[i].array)
                    {
                        bossController.tmpDisabledShots[i].array.AddDistinct(phaseDisable);
                    }
            }
        }

        foreach (var ss in shotSettings)
        {
            if (ss != null)
            {
                // The path is relative to the spawned copy's root transform.
                var setTrans = obj.transform.Find(ss.path);
                if (setTrans != null)
                {
                    var baseShot = setTrans.GetComponent<UbhBaseShot>();
                    if (baseShot != null)
                    {
                        if (ss.bulletNum > 0)
                        {
                            baseShot._BulletNum = ss.bulletNum;
                        }

                        if (ss.acceSpeed >= 0)
                        {
                            baseShot._AccelerationSpeed = ss.acceSpeed;
                        }

                        if (ss.bulletSpeed >= 0)
                        {
                            baseShot._BulletSpeed = ss.bulletSpeed;
                        }
                    }

                    // Logged even when no UbhBaseShot was found on that transform.
                    MGDebug.Log(DevId.Syvaza, "MGBossVariant Set: " + ss.path);
                }
                else
                {
                    MGDebug.Log(DevId.Syvaza, "WARNING: MGBossVariant_ShotSetting invalid path: " + ss.path);
                }
            }
        }
    }
}
