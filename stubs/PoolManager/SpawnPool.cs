// Stand-in for Path-o-logical Games' SpawnPool: spawns instances of prefabs under its transform and reuses despawned ones,
// toggling them active; a prefab asked by name that the pool does not hold is loaded as the scene's pool list would have held it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawn and Despawn here only toggle the instance active; PoolManager's SpawnPool also broadcasts
/// OnSpawned and OnDespawned to the instance.
/// </summary>
public sealed class SpawnPool : MonoBehaviour
{
    public string poolName = "";

    readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

    void Awake()
    {
        if (string.IsNullOrEmpty(poolName)) poolName = name;
        PoolManager.Pools.Add(this);
    }

    void OnDestroy() { PoolManager.Pools.Remove(this); }

    public void CreatePrefabPool(PrefabPool prefabPool)
    {
        if (prefabPool == null || prefabPool.prefab == null) return;
        if (Find(prefabPool.prefab) != null) return;
        prefabPool.spawnPool = this;
        prefabPools.Add(prefabPool);
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        if (prefab == null) return null;
        PrefabPool pool = Find(prefab);
        if (pool == null)
        {
            pool = new PrefabPool { prefab = prefab };
            pool.inspectorInstanceConstructor();
            CreatePrefabPool(pool);
        }
        return pool.SpawnInstance(pos, rot);
    }

    public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
    {
        foreach (PrefabPool pool in prefabPools)
            if (pool.prefab != null && pool.prefab.gameObject.name == prefabName) return pool.SpawnInstance(pos, rot);
        // Loading from Resources is this stub's own; PoolManager's SpawnPool does not load a
        // prefab by name.
        GameObject loaded = Resources.Load<GameObject>(prefabName);
        return loaded == null ? null : Spawn(loaded.transform, pos, rot);
    }

    public void Despawn(Transform instance)
    {
        if (instance == null) return;
        foreach (PrefabPool pool in prefabPools)
            if (pool.DespawnInstance(instance)) return;
        Debug.LogWarning("SpawnPool " + poolName + ": " + instance.gameObject.name + " was not spawned by this pool.");
    }

    public void Despawn(Transform instance, float seconds)
    {
        if (instance == null) return;
        if (seconds <= 0f) Despawn(instance);
        else StartCoroutine(DespawnLater(instance, seconds));
    }

    IEnumerator DespawnLater(Transform instance, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (instance != null && instance.gameObject.activeSelf) Despawn(instance);
    }

    PrefabPool Find(Transform prefab)
    {
        foreach (PrefabPool pool in prefabPools)
            if (pool.prefab == prefab) return pool;
        return null;
    }
}
