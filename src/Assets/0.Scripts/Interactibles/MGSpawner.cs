/*
 * Adds a looping coroutine to the simple spawner. While looping, it spawns a ship every gap
 * seconds as long as the alive count stays below maxShipCount; a maxShipCount of zero means no
 * limit. ApplyDeathPenalty starts a timer when the alive count is within one of the cap. That
 * timer blocks spawning until Update counts it down. Each new ship gets this spawner as its parent
 * and the health multiplier. If there is a boss owner, it also becomes the target of the ship's
 * healer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MGSpawner : MGSimpleSpawner
{
    public MGBossController owner;
    public MGTweener[] spawnTweens;
    public ParticleSystem spawnEffect;
    public float gap = 2f;
    public float spawnDelay = 0f;
    private bool isFirstSpawn = true;
    public float healthMult = 1f;
    public bool spawnOnEnable = true;
    public bool loop = true;
    public float deathPenalty = 5f;
    /// <summary>
    /// A negative value means no penalty is running. Update only counts down while the value is
    /// positive, so it settles at zero or below.
    /// </summary>
    float currentDeathPenalty = -1f;

    public void ApplyDeathPenalty()
    { 
        // For example, with a cap of 10, nine alive ships start the penalty and eight do not.
        if(maxShipCount > 0 && GetAliveShipCount() >= maxShipCount - 1)
            currentDeathPenalty = deathPenalty;
    }

    void Update()
    {
        if (currentDeathPenalty > 0)
        {
            currentDeathPenalty -= Time.deltaTime;
        }
    }

    void OnEnable()
    {
        currentDeathPenalty = -1f;

        if (spawnOnEnable)
            StartSpawning();
    }

    public void StartSpawning()
    {
        // A fresh list means ships from an earlier run no longer count toward the cap.
        spawnedShips = new List<MGEnemy>();
        isFirstSpawn = true;
        StartCoroutine(_Spawn());
    }

    IEnumerator _Spawn()
    {
        if (currentDeathPenalty <= 0 &&(maxShipCount == 0 || GetAliveShipCount() < maxShipCount))
        {
            if (isFirstSpawn && spawnDelay > 0)
            {
                yield return new WaitForSeconds(spawnDelay);
            }
            isFirstSpawn = false;

            foreach (var t in spawnTweens)
            {
                t.PlayForward();
            }
            if (spawnEffect != null)
                spawnEffect.Play();
            var ship = Spawn();
            ship.parentSpawner = this;
            if (owner != null)
            {
                var h = ship.GetComponent<MGHealer>();
                if (h != null)
                    h.targetShip = owner;
            }
            ship.SetHealthMult(healthMult);
            if (loop)
            {
                yield return new WaitForSeconds(gap);
                StartCoroutine(_Spawn());
            }
        }
        else
        {
            // While spawning is blocked, a looping spawner checks again every half second.
            if (loop)
            {
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(_Spawn());
            }
        }
    }
}
