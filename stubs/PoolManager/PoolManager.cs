// Stand-in for Path-o-logical Games' PoolManager (global namespace, as this game's copy has it): the table of spawn pools by name;
// a pool the scene would have held is created on first ask.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
    readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    public SpawnPool this[string key]
    {
        get
        {
            if (pools.TryGetValue(key, out SpawnPool pool) && pool != null) return pool;
            pools.Remove(key);
            // A missing name makes a new pool here; PoolManager throws KeyNotFoundException.
            return new GameObject(key).AddComponent<SpawnPool>();
        }
    }

    internal void Add(SpawnPool pool)
    {
        if (pools.TryGetValue(pool.poolName, out SpawnPool existing) && existing != null && existing != pool)
            Debug.LogWarning("A pool named " + pool.poolName + " already exists; it is replaced.");
        pools[pool.poolName] = pool;
    }

    internal void Remove(SpawnPool pool)
    {
        if (pools.TryGetValue(pool.poolName, out SpawnPool existing) && ReferenceEquals(existing, pool)) pools.Remove(pool.poolName);
    }
}
