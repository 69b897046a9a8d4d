/*
 * On Start, registers each configured prefab pool with PoolUtils and skips entries that have no
 * prefab.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Just adds pool objects on Start
/// </summary>
public class MGExtraPool : MonoBehaviour {

    public List<PrefabPool> objsToPool = new List<PrefabPool>();

    void InitPool() {
        for (int i = 0; i < objsToPool.Count; ++i) {
            if (objsToPool[i].prefab == null) {
                continue;
            }
            // Each entry's constructor routine runs before the pool is handed to PoolUtils.
            objsToPool[i].inspectorInstanceConstructor();
            PoolUtils.AddToPool(objsToPool[i]);
        }
    }

    void Start() {
        InitPool();
    }
}
