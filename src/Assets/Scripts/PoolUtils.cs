/*
 * Static helpers around PoolManager that spawn and despawn pooled objects, defaulting to the pool
 * named by POOL_KEY. Spawn overloads take a prefab Transform or a prefab name, and some return a
 * component of the spawned object instead of its Transform. Only the string overload with poolkey
 * lets the caller pick another pool.
 */
using UnityEngine;

public static class PoolUtils
{
    /// <summary>
    /// Public and writable, so changing it redirects every default-pool call in this class.
    /// </summary>
    public static string POOL_KEY = "Pools";

    /// <summary>
    /// Returns GetComponent&lt;T&gt; on the spawned instance, which Unity gives as null when that
    /// component is absent.
    /// </summary>
    public static T Spawn<T>(Transform transform, Vector3 position, Quaternion rotation) where T : Component
	{
		var tf = PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
		var comp = tf.GetComponent<T>();
		return comp;
	}

    /// <summary>
    /// Uses the named overload with identity rotation and the default pool.
    /// </summary>
    public static T Spawn<T>(string prefapName, Vector3 position) where T : Component => Spawn<T>(prefapName, position, Quaternion.identity);

    /// <summary>
    /// A null poolkey selects POOL_KEY.
    /// </summary>
    public static T Spawn<T>(string prefapName, Vector3 position, Quaternion rotation, string poolkey = null) where T : Component
    {
        if (poolkey != null)
        {
            var spawned = PoolManager.Pools[poolkey].Spawn(prefapName, position, rotation);
            var comp2 = spawned.GetComponent<T>();
            return comp2;
        }
        else
        {
            var spawned = PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation);
            var comp2 = spawned.GetComponent<T>();
            return comp2;
        }


    }


	public static Transform Spawn(string prefapName, Vector3 position, Quaternion rotation)
	{
		var spawned = PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation);
		return spawned;
	}

    public static Transform Spawn(Transform transform, Vector3 position, Quaternion rotation) 
    {
        var spawned = PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
        return spawned;
    }


	/// <summary>
	/// Inactive objects are skipped. resetParent moves the object under the default pool's
	/// transform before despawning.
	/// </summary>
	public static void Despawn(Transform transform, bool resetParent = false)
	{
		if (transform.gameObject.activeSelf)
		{
			if (resetParent)
			{
				transform.parent = PoolManager.Pools[POOL_KEY].transform;
			}

			PoolManager.Pools[POOL_KEY].Despawn(transform);
		}
	}

	/// <summary>
	/// Same active check; the pool performs the despawn after time seconds.
	/// </summary>
	public static void Despawn(Transform transform, float time)
	{
        if (transform.gameObject.activeSelf)
			PoolManager.Pools[POOL_KEY].Despawn(transform, time);
	}

	/// <summary>
	/// Registers the prefab pool in the default pool only.
	/// </summary>
	public static void AddToPool(PrefabPool prefabPool)
    {
        PoolManager.Pools[POOL_KEY].CreatePrefabPool(prefabPool);
    }
}
