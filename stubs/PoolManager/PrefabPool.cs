// Stand-in for Path-o-logical Games' PrefabPool: the spawned and despawned instances of one prefab in a SpawnPool.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub has none of the preloading, instance limiting or culling of despawned instances that
/// PoolManager's PrefabPool offers.
/// </summary>
[Serializable]
public class PrefabPool
{
    public Transform prefab;

    [NonSerialized] internal SpawnPool spawnPool;
    [NonSerialized] List<Transform> spawned = new List<Transform>();
    [NonSerialized] List<Transform> despawned = new List<Transform>();
    [NonSerialized] int made;

    public void inspectorInstanceConstructor()
    {
        spawned = new List<Transform>();
        despawned = new List<Transform>();
    }

    internal Transform SpawnInstance(Vector3 pos, Quaternion rot)
    {
        despawned.RemoveAll(t => t == null);
        Transform instance;
        if (despawned.Count > 0)
        {
            instance = despawned[0];
            despawned.RemoveAt(0);
            instance.SetPositionAndRotation(pos, rot);
        }
        else
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab.gameObject, pos, rot, spawnPool.transform);
            go.name = prefab.gameObject.name + (++made).ToString("000");
            instance = go.transform;
        }
        spawned.Add(instance);
        instance.gameObject.SetActive(true);
        return instance;
    }

    internal bool DespawnInstance(Transform instance)
    {
        if (!spawned.Remove(instance)) return false;
        despawned.Add(instance);
        instance.gameObject.SetActive(false);
        return true;
    }
}
