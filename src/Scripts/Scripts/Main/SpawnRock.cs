/*
 * Spawns a wave of rocks from a JSON array under DataRockWave. StartSpawn reads each entry into a
 * StoneObject and starts a SPawn coroutine that waits the entry's delay, with extra handling if
 * the game is paused. It then places a pooled stone offset from posSpawn along the spawner's
 * rotation and configures it. checkt counts time from the start of spawning for the pause
 * compensation. After the last stone has spawned, the spawner removes itself either when
 * CheckDestroy finds no Stone in the scene or after six seconds of play, whichever comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class SpawnRock : BaseSpawner
{
    /// <summary>
    /// Counts entries not yet spawned; SPawn decrements it, and the end checks start at zero.
    /// </summary>
    private int count;
    private float sec;
    private bool startCheckEnd;

    public string nameData;
    public Vector3 posSpawn;

    private int hpBonus;

    private bool checkTime;
    public float checkt;

	private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    JsonData rockData;
    Stone stone;

    void Start()
    {
        rockData = loadData(nameData);
        gameObject.SetActive(false);
    }

    public override void StartSpawn()
    {
        CheckCustomizeHP();
        checkTime = true;
        count = rockData.Count;
        for (int i = 0; i < rockData.Count; i++)
        {
            StoneObject stoneObject = new StoneObject();
            stoneObject.x = float.Parse(rockData[i]["x"].ToString());

            stoneObject.isDrop = bool.Parse(rockData[i]["isDrop"].ToString());
            stoneObject.point = int.Parse(rockData[i]["point"].ToString());
            stoneObject.type = int.Parse(rockData[i]["type"].ToString());
            // Higher types get a larger drop chance: percentDrop 10 with type 2 becomes 16.
            stoneObject.percentDrop = int.Parse(rockData[i]["percentDrop"].ToString()) + 3 * stoneObject.type;
            stoneObject.hp = float.Parse(rockData[i]["hp"].ToString());
            stoneObject.speed = float.Parse(rockData[i]["speed"].ToString());
            stoneObject.delayTime = float.Parse(rockData[i]["delayTime"].ToString());

            StartCoroutine(SPawn(stoneObject));
        }
    }

    void CheckCustomizeHP()
    {
        if (GameManager.Instance.endless || GameManager.Instance.multiPlayer || GameManager.Instance.fourPvP)
        {
            int range = (int)RoomManager.CalcCPRange() - 1;
            ChangeConfigHPAndSpeed(SingletonGame<LevelManager>.Instance.GetWave(), range);
        }
    }

    public void ChangeConfigHPAndSpeed(int lvl, int leagueIndex)
    {
        if (lvl < 10)
        {
            // For lvl 7 and league 1: 7/2 = 3, times 2 gives 6. For lvl 25 and league 1: 2 × 4 + 2
            // × 4 gives 16.
            hpBonus = (int)(lvl / 2) * (leagueIndex + 1);
        }
        else
        {
            hpBonus = (int)(lvl / 10) * (leagueIndex + 3) + (leagueIndex + 1) * 4;
        }
    }
    IEnumerator SPawn(StoneObject stoneObject)
    {
        bool checkRL = false;
        // Reset by each coroutine; since all of them start in the same frame, checkt measures time
        // since StartSpawn.
        checkt = 0f;
        // Holds the coroutine while paused before the delay starts; checkRL is not set here.
        while (GameManager.state == GameManager.State.Pause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(stoneObject.delayTime);
        // A pause that is still on after the delay sets checkRL and triggers the extra wait below.
        while (GameManager.state == GameManager.State.Pause)
        {
            checkRL = true;
            yield return null;
        }

        if (checkRL)
        {
            // Extra wait is delayTime − (checkt − timeGameOver − 2). For example, delayTime 5,
            // checkt 4 and timeGameOver 1 give 5 − 1 = 4 more seconds.
            yield return new WaitForSeconds(stoneObject.delayTime - (checkt - GameManager.timeGameOver - 2f));
        }

        Vector3 posStone = posSpawn;
        // Converts the z rotation from degrees to radians and offsets the stone by x along that
        // direction. At 90° an x of 2 adds about (0, 2).
        posStone.x += stoneObject.x * Mathf.Cos((mTransform.rotation.eulerAngles.z / 180f) * Mathf.PI);
        posStone.y += stoneObject.x * Mathf.Sin((mTransform.rotation.eulerAngles.z / 180f) * Mathf.PI);

        if (ItemManager.isSpecialMode)
        {
            stone = PoolUtils.Spawn<Stone>("StoneSpecial", posStone, mTransform.rotation);
        }
        else
        {
            stone = PoolUtils.Spawn<Stone>("Rock", posStone, mTransform.rotation);
        }

        stone.SetInfo(stoneObject.type, stoneObject.hp + hpBonus, stoneObject.speed, stoneObject.isDrop, stoneObject.percentDrop, stoneObject.point);

        count--;

        // After the last stone, CheckDestroy polls every 0.5 s from 3 s on, while Update
        // separately counts six seconds of play.
        if (count <= 0)
        {
            startCheckEnd = true;
            InvokeRepeating("CheckDestroy", 3f, 0.5f);
        }
    }

    void CheckDestroy()
    {
        // Scans the whole scene for any Stone, including those from other spawners.
        if(GameManager.state==GameManager.State.Playing && FindObjectOfType<Stone>()==null)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (checkTime)
        {
            checkt += Time.deltaTime;
        }
        if (startCheckEnd && GameManager.state == GameManager.State.Playing)
        {
            sec+=Time.deltaTime;
            // Fallback end: the spawner is destroyed after six seconds of Playing time even if
            // stones remain.
            if(sec>=6f)
            {
                startCheckEnd = false;
                Destroy(gameObject);
            }
        }
    }

    public static JsonData loadData(string fileName)
    {
        // Returns null when no asset exists at DataRockWave/fileName.
        TextAsset data = (TextAsset)Resources.Load("DataRockWave/" + fileName);
        if (data != null)
        {
            return JsonMapper.ToObject(data.text);
        }
        return null;
    }
}
