// Stand-in for Uni Bullet Hell's UbhObjectPool: bullets are kept under the pool per prefab and inactive ones are reused.
using System.Collections.Generic;
using UnityEngine;

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    readonly Dictionary<GameObject, List<UbhBullet>> pools = new Dictionary<GameObject, List<UbhBullet>>();

    public UbhBullet GetBullet(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab == null) return null;
        if (!pools.TryGetValue(prefab, out List<UbhBullet> list))
        {
            list = new List<UbhBullet>();
            pools.Add(prefab, list);
        }
        list.RemoveAll(b => b == null);
        foreach (UbhBullet pooled in list)
        {
            if (pooled.gameObject.activeSelf) continue;
            pooled.transform.SetPositionAndRotation(position, rotation);
            pooled.gameObject.SetActive(true);
            return pooled;
        }
        GameObject go = Instantiate(prefab, position, rotation, transform);
        if (!go.activeSelf) go.SetActive(true);
        UbhBullet bullet = go.GetComponent<UbhBullet>();
        if (bullet == null) bullet = go.AddComponent<UbhBullet>();
        list.Add(bullet);
        return bullet;
    }

    public void ReleaseBullet(UbhBullet bullet)
    {
        if (bullet == null) return;
        bullet.Stop();
        bullet.gameObject.SetActive(false);
    }
}
