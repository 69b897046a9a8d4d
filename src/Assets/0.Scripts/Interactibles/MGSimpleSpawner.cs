/*
 * Spawns pooled enemy ships at its own position and keeps a list of them so callers can count the
 * living ones. Spawn takes a ship from PoolUtils and makes sure hp and maxHp are both set. It then
 * resets any PathMovement start point, hides disableOnSpawn, and plays the spawn particles and
 * sound. GetAliveShipCount drops destroyed entries from the list as it counts. OnDisable sets
 * health to zero on every tracked ship, calls CheckDie on each, and starts a new empty list.
 */
using System.Collections.Generic;
using UnityEngine;


public class MGSimpleSpawner : MonoBehaviour
{
    public List<MGEnemy> spawnedShips;
    public int maxShipCount = 10;
    public GameObject prefabShip;
    public AudioClip acSpawn;
    public GameObject disableOnSpawn;
    public int[] spawnPhaseShot;
    public ParticleSystem psSpawn;

    public MGEnemy Spawn()
    {
        if (spawnedShips == null)
            spawnedShips = new List<MGEnemy>();

        var obj = PoolUtils.Spawn(prefabShip.transform, transform.position, Quaternion.identity);
        var ship = obj.GetComponentInChildren<MGEnemy>();

        // A pooled ship with only one of hp and maxHp set gets the other copied from it. For
        // example, hp 0 with maxHp 5 becomes hp 5.
        if (ship.hp == 0 && ship.maxHp > 0)
            ship.hp = ship.maxHp;
        else if (ship.hp > 0 && ship.maxHp == 0)
            ship.maxHp = ship.hp;

        var pm = ship.GetComponentInChildren<MoreMountains.CorgiEngine.PathMovement>(true);
        if(pm != null)
        {
            pm.ReinitStartPoint();
        }

        // The MGEnemy may sit on a child of the pooled object, so the enemy's own transform is
        // moved onto the spawner too.
        ship.transform.position = transform.position;
        if (disableOnSpawn != null)
            disableOnSpawn.SetActive(false);
        if (psSpawn != null)
            psSpawn.Play();

        // A pooled ship that comes back from the pool is already in the list, and this check keeps
        // it from being listed twice.
        if (!spawnedShips.Contains(ship))
            spawnedShips.Add(ship);

        if (acSpawn != null)
            SoundManager.instance.PlaySoundFx(acSpawn);

        return ship;
    }

    public int GetAliveShipCount()
    {
        int shipCount = 0;
        // Walks backwards so RemoveAt does not shift entries that have not been visited yet. A
        // ship counts as alive by its health value.
        for (int i = spawnedShips.Count - 1; i >= 0; i--)
        {
            if (spawnedShips[i] == null)
                spawnedShips.RemoveAt(i);
            else if (spawnedShips[i].health > 0)
                shipCount++;
        }
        return shipCount;
    }

    void OnDisable()
    {
        StopAllCoroutines();

        if (spawnedShips != null)
        {
            foreach (var s in spawnedShips)
            {
                if (s != null)
                {
                    s.health = 0;
                    s.CheckDie();
                }
            }
        }

        spawnedShips = new List<MGEnemy>();
    }
}
