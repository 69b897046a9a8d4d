/*
 * Loads an enemy wave from two JSON resources under DataEnemy, one holding combat stats and one
 * under Paths/ holding movement settings, and spawns one pooled enemy per entry. Start reads both
 * files and deactivates the object. A later StartSpawn call works out HP adjustments for the
 * current game mode. It then pairs the two files entry by entry into an EnemyObject and an
 * EnemyFlyObject and hands each pair to a delayed SPawn coroutine. SPawn picks a prefab, parents
 * it under this spawner and pushes the settings into its Enemy and EnemyFly components. Update
 * destroys the spawner, and with it its parented enemies, once the shared static count is zero or
 * below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using JsonFx.Json;

public class SpawnEnemy : BaseSpawner
{
    public SpawnEnemy()
    {
    }
    /// <summary>
    /// Passed as the last argument of StartFly for every enemy, next to that entry's own flyEndless
    /// value.
    /// </summary>
    public float timedelayMoveEndless = 5f;

    /// <summary>
    /// Static, so every SpawnEnemy instance shares one counter; each StartSpawn overwrites it with
    /// its own entry count.
    /// </summary>
    public static int count;
    public bool isWaveSwapp;
    public float delayStartSwapp;
    /// <summary>
    /// Unity calls this on every activation, including the first one before Start, so a swap wave
    /// clears the shared GAMESTATE.listSwappEne and schedules the "SwappedEnemy" event each time it
    /// is enabled.
    /// </summary>
    void OnEnable()
    {
        if (isWaveSwapp)
        {
            GAMESTATE.listSwappEne.Clear();
            StartCoroutine(StartSwapp());
        }
    }
    IEnumerator StartSwapp()
    {
        yield return new WaitForSeconds(delayStartSwapp);
        EventManager.TriggerEvent("SwappedEnemy");
    }

    public bool startCheckEnd;

    public string nameData;
    public bool checkMove;
    public bool nowEndMove;
    /// <summary>
    /// Forwarded unchanged as the last argument of Enemy.SetInfo; the inspector slider limits it to
    /// 0–3.
    /// </summary>
    [Range(0, 3f)]
    public float randomTimeShot;

    private int levelEndless;
    private int hpBonus;
    private float speedBullBonus;
    private int level;
    private int wave;

	private Transform mTransform;

    /// <summary>
    /// Zero means each enemy keeps the Hp from its data entry; only ForceChangeHP sets it, from the
    /// tournament branch of CheckCustomizeHP.
    /// </summary>
    int forceHP;

    void Awake()
    {
        mTransform = transform;
    }

    JsonData eData;
    JsonData ePathData;

    void Start()
    {
        // Both files must exist, because StartSpawn reads Count on the results and loadData
        // returns null for a missing asset.
        eData = loadData(nameData);
        ePathData = loadData("Paths/" + nameData);
        // Entries are paired by index, so both files must list the enemies in the same order, and
        // ePathData needs at least as many entries as eData. A mismatch is only logged and
        // spawning still goes ahead.
        if (eData.Count != ePathData.Count)
        {
            BPDebug.LogMessage("================ Cần xem lại Data, Level này bị lỗi: " + nameData, false);
        }
        // Deactivated right after loading, so the data is already parsed before anything enables
        // the spawner again.
        gameObject.SetActive(false);
    }

    public override void StartSpawn()
    {
        // Runs before the loop so hpBonus and forceHP are set before any SPawn coroutine reads
        // them.
        CheckCustomizeHP();

        count = eData.Count;

        ItemManager.enemyDeathCount = 0;
        // In the tutorial the bonus index comes from the first-wave config and is replaced by the
        // second-wave one when firstWave is false. Analytics gets state 4 or 5 to match, and
        // nextBonusIndex advances once per StartSpawn.
        if (TSingleton<GameContext>.Instance.isTutorial)
        {
            ItemManager.spawBonusIndex = TSingleton<GameContext>.Instance.tutorialWave1BonusIndexConfig[0];
            if (!TSingleton<GameContext>.Instance.firstWave)
            {
                Singleton<AnalysticManager>.Instance.SetGameStateProperties(5);
                ItemManager.spawBonusIndex = TSingleton<GameContext>.Instance.tutorialWave2BonusIndexConfig[0];
            }
            else Singleton<AnalysticManager>.Instance.SetGameStateProperties(4);

            TSingleton<GameContext>.Instance.nextBonusIndex++;
        }
        for (int i = 0; i < eData.Count; i++)
        {
            EnemyObject ene = new EnemyObject();
            EnemyFlyObject eneFly = new EnemyFlyObject();

            // Required fields are read without a key check; a missing key or unparsable text
            // throws here, leaving the coroutines of earlier entries running.
            ene.hp = int.Parse(eData[i]["Hp"].ToString());
            ene.pointForDie = int.Parse(eData[i]["point"].ToString());
            ene.dropBonus = bool.Parse(eData[i]["isDrop"].ToString());
            // dropType defaults to 0 when the entry lacks it; the other optional fields keep their
            // EnemyObject defaults.
            ene.dropType = 0;
            if (eData[i].ContainsKey("dropType"))
            {
                ene.dropType = int.Parse(eData[i]["dropType"].ToString());
            }
            ene.percentBonus = int.Parse(eData[i]["percentDrop"].ToString());
            ene.isFire = bool.Parse(eData[i]["isFire"].ToString());
            ene.isLoop = bool.Parse(eData[i]["isLoop"].ToString());
            ene.timeLoop = float.Parse(eData[i]["timeLoop"].ToString());
            ene.delayStartFire = float.Parse(eData[i]["delayStartFire"].ToString());
            ene.speedBullet = float.Parse(eData[i]["speedBullet"].ToString());
            if(eData[i].Keys.Contains("isFrozenAttack")){

                ene.isFrozenAttack = bool.Parse(eData[i]["isFrozenAttack"].ToString());
            }
            
            // timeDelayShield is read only alongside isShield, so an entry with isShield must also
            // carry timeDelayShield.
            if (eData[i].Keys.Contains("isShield"))
            {
                ene.isShield = bool.Parse(eData[i]["isShield"].ToString());
                ene.timeDelayShield = float.Parse(eData[i]["timeDelayShield"].ToString());
            }
            if (eData[i].Keys.Contains("typeEnemy"))
            {
                ene.typeEnemy = int.Parse(eData[i]["typeEnemy"].ToString());
            }
            // Clamps bullet speed into [2, 13]: a value of 20 becomes 13, and 0.5 becomes 2.
            if (ene.speedBullet > 13f) ene.speedBullet = 13f;
            if (ene.speedBullet < 2) ene.speedBullet = 2;
            if (eData[i].Keys.Contains("isFireBomb")) ene.isFireBomb = bool.Parse(eData[i]["isFireBomb"].ToString());

            eneFly.isCuver = bool.Parse(ePathData[i]["isCuver"].ToString());
            eneFly.loopPath = bool.Parse(ePathData[i]["loopPath"].ToString());
            eneFly.delayTimeStart = float.Parse(ePathData[i]["delayTimeStart"].ToString());
            eneFly.durationMove = float.Parse(ePathData[i]["durationMove"].ToString());
            eneFly.hitTofly = bool.Parse(ePathData[i]["hitToFly"].ToString());
            eneFly.durationHit = float.Parse(ePathData[i]["durationHit"].ToString());
            eneFly.jumpToChar = bool.Parse(ePathData[i]["jumpToChar"].ToString());
            eneFly.delayJump = float.Parse(ePathData[i]["delayJump"].ToString());
            eneFly.moveToChar = bool.Parse(ePathData[i]["moveToChar"].ToString());
            eneFly.durationMoveToChar = float.Parse(ePathData[i]["durationMoveToChar"].ToString());
            eneFly.newType = bool.Parse(ePathData[i]["newType"].ToString());

            if (ePathData[i].Keys.Contains("flyEndless"))
                eneFly.flyEndless = float.Parse(ePathData[i]["flyEndless"].ToString());

            // totalPaths gives the point count, and each point comes from keys x0/y0, x1/y1 and so
            // on. For example, totalPaths 3 needs x0..x2 and y0..y2, and each point gets z = 0.
            Vector3[] paths = new Vector3[int.Parse(ePathData[i]["totalPaths"].ToString())];
            for (int j = 0; j < paths.Length; j++)
            {
                float xx = float.Parse(ePathData[i]["x" + j].ToString());
                float yy = float.Parse(ePathData[i]["y" + j].ToString());
                Vector3 vec = new Vector3(xx, yy, 0);
                paths[j] = vec;
            }
            eneFly.paths = paths;

            if (ePathData[i].Keys.Contains("isSquidMove"))
            {
                eneFly.isSquidMove = bool.Parse(ePathData[i]["isSquidMove"].ToString());
                eneFly.timeDelayMoveSquid = float.Parse(ePathData[i]["timeDelayMoveSquid"].ToString());
                eneFly.durationSquidMove = float.Parse(ePathData[i]["durationSquidMove"].ToString());
                eneFly.durationBetweentSquidMove = float.Parse(ePathData[i]["durationBetweentSquidMove"].ToString());
            }
            if (ePathData[i].Keys.Contains("isMoveRound"))
            {
                eneFly.isMoveRound = bool.Parse(ePathData[i]["isMoveRound"].ToString());
                eneFly.isLoopMoveAroud = bool.Parse(ePathData[i]["isLoopMoveAroud"].ToString());
                eneFly.delayStartMoveAround = float.Parse(ePathData[i]["delayStartMoveAround"].ToString());
                eneFly.delayNextMoveAround = float.Parse(ePathData[i]["delayNextMoveAround"].ToString());
            }
            if (ePathData[i].Keys.Contains("isSwapped"))
            {
                eneFly.isSwapped = bool.Parse(ePathData[i]["isSwapped"].ToString());
                eneFly.nextSwad = float.Parse(ePathData[i]["nextSwad"].ToString());
            }
            if (ePathData[i].Keys.Contains("isMoveType2"))
            {
                eneFly.isMoveType2 = bool.Parse(ePathData[i]["isMoveType2"].ToString());
                eneFly.durationTransit = float.Parse(ePathData[i]["durationTransit"].ToString());
                eneFly.durationMove2 = float.Parse(ePathData[i]["durationMove2"].ToString());
                eneFly.speedMove2 = float.Parse(ePathData[i]["speedMove2"].ToString());
                eneFly.durationNextPointV2 = float.Parse(ePathData[i]["durationNextPointV2"].ToString());
            }
            if (ePathData[i].Keys.Contains("isNewApear"))
            {
                eneFly.isNewApear = int.Parse(ePathData[i]["isNewApear"].ToString());
            }

            // The optional second path follows the same key scheme with xV2/yV2; without
            // totalPathsV2, pathsV2 keeps its default.
            if (ePathData[i].Keys.Contains("totalPathsV2"))
            {
                Vector3[] pathsV2 = new Vector3[int.Parse(ePathData[i]["totalPathsV2"].ToString())];
                for (int j = 0; j < pathsV2.Length; j++)
                {
                    float xx = float.Parse(ePathData[i]["xV2" + j].ToString());
                    float yy = float.Parse(ePathData[i]["yV2" + j].ToString());
                    Vector3 vec = new Vector3(xx, yy, 0);
                    pathsV2[j] = vec;
                }
                eneFly.pathsV2 = pathsV2;
            }
            if(ePathData[i].ContainsKey("isSwappedEnemy"))
            {
                eneFly.isSwappedEnemy = bool.Parse(ePathData[i]["isSwappedEnemy"].ToString());
                eneFly.durationSwap = float.Parse(ePathData[i]["durationSwap"].ToString());
                eneFly.totalPointSwapp = int.Parse(ePathData[i]["totalPointSwapp"].ToString());
                // Sized by totalPointSwapp and filled from keys ID0, ID1 and so on. For example,
                // totalPointSwapp 2 reads ID0 and ID1.
                int[] pID = new int[int.Parse(ePathData[i]["totalPointSwapp"].ToString())];
                eneFly.idSwapp = int.Parse(ePathData[i]["idSwapp"].ToString());
                for (int j = 0; j < pID.Length; j++)
                {
                    var id = int.Parse(ePathData[i]["ID" + j].ToString());
                    pID[j] = id;

                }

                eneFly.pathsPointSwap = pID;
            }
            if (ePathData[i].ContainsKey("isTeleEnemy"))
            {
                eneFly.isTeleEnemy = bool.Parse(ePathData[i]["isTeleEnemy"].ToString());
                eneFly.timeBetwenMove = float.Parse(ePathData[i]["timeBetwenMove"].ToString());
                eneFly.durationMoveTele = float.Parse(ePathData[i]["durationMoveTele"].ToString());
            }

            // Zeroing the delay makes every enemy of the wave appear together. The zero is also
            // what StartFly receives as its delayTimeStart.
            if (nowEndMove)
            {
                eneFly.delayTimeStart = 0;
            }

            // All coroutines start in the same frame; their delayTimeStart values alone decide the
            // order in which enemies appear.
            StartCoroutine(SPawn(ene, eneFly));
        }

        // Arms Update's end check only once spawning has been scheduled.
        startCheckEnd = true;
    }

    void CheckCustomizeHP()
    {
        // In a tournament a non-zero bossHP takes precedence over enemyHP. The chosen value
        // replaces each entry's Hp through forceHP, and hpBonus is still added on top.
        if (GameManager.Instance.isTournament)
        {
            if (SingletonGame<LevelManager>.Instance.TourLevelInfo != null)
            {
                var tourLevelInfo = SingletonGame<LevelManager>.Instance.TourLevelInfo;
                if (tourLevelInfo.bossHP != 0)
                {
                    ForceChangeHP((int)tourLevelInfo.bossHP);
                }
                else
                {
                    ForceChangeHP((int)tourLevelInfo.enemyHP);
                }
            }
        }
        else if (GameManager.Instance.endless || GameManager.Instance.multiPlayer || GameManager.Instance.fourPvP)
        {
            // The league index passed on is CalcCPRange minus one.
            int range = (int)RoomManager.CalcCPRange() - 1;
            ChangeConfigHPAndSpeed(SingletonGame<LevelManager>.Instance.GetWave(), range);
        }
    }

    public void ChangeConfigHPAndSpeed(int lvl, int leagueIndex)
    {
        levelEndless = lvl;

        // lvl/3 is integer division, so CeilToInt receives an already whole number. For lvl 7 and
        // league 1: 7/3 = 2, times 2 gives 4. For lvl 25 and league 1: 25/10 = 2, times 4 is 8,
        // plus 2 × 3 gives 14.
        if (lvl < 10)
        {
            hpBonus = Mathf.CeilToInt(lvl/3) * (leagueIndex + 1);
        }
        else
        {
            // The formula steps up at 10: lvl 9 and league 0 gives 3, while lvl 10 and league 0
            // gives 1 × 3 + 1 × 3 = 6.
            hpBonus = (int)(lvl / 10) * (leagueIndex + 3) + (leagueIndex + 1) * 3;
        }
    }

    public void ForceChangeHP(int enemyHP)
    {
        forceHP = enemyHP;
    }
    public void ReplaceHP(int hp)
    {
       
    }
    IEnumerator SPawn(EnemyObject ene, EnemyFlyObject eneFly)
    {
        // Waits the entry's own delay; with a zero delay the enemy still appears only after the
        // coroutine resumes.
        yield return new WaitForSeconds(eneFly.delayTimeStart);
        Vector3 posSpawn = new Vector3(8, 0, 0);
        Transform trans;
        // A squid entry takes precedence over a teleporting one when both flags are set; every
        // enemy starts at (8, 0, 0).
        if (eneFly.isSquidMove)
        {
            trans = PoolUtils.Spawn("EnemySquid", posSpawn, mTransform.rotation);
        }
        else if(eneFly.isTeleEnemy)
        {
            trans = PoolUtils.Spawn("EnemyGun", posSpawn, mTransform.rotation);
        }
        else
		{
			trans = PoolUtils.Spawn("EnemyNew", posSpawn, mTransform.rotation);
		}
        // Parenting under the spawner means Destroy(gameObject) in Update also removes any enemies
        // still alive.
        trans.parent = mTransform;

        EnemyFly enemyFly = trans.GetComponent<EnemyFly>();
        Enemy enemy = trans.GetComponent<Enemy>();
        
        // HP example: with forceHP 0, Hp 10 and hpBonus 4 the enemy gets 14; with forceHP 50 it
        // gets 54.
        enemy.SetInfo((forceHP == 0)? ene.hp + hpBonus : forceHP + hpBonus, ene.percentBonus, ene.dropType, ene.pointForDie, ene.delayStartFire, ene.speedBullet + speedBullBonus, ene.isFire, ene.isFireBomb, ene.isLoop, ene.timeLoop, ene.isShield, ene.timeDelayShield,ene.isFrozenAttack,ene.typeEnemy,randomTimeShot);
        enemyFly.StartFly(eneFly.paths, eneFly.loopPath, eneFly.isCuver, eneFly.durationMove, eneFly.hitTofly, eneFly.durationHit, eneFly.jumpToChar, eneFly.delayJump, eneFly.moveToChar, eneFly.durationMoveToChar, eneFly.newType, eneFly.delayTimeStart, eneFly.isSquidMove, eneFly.timeDelayMoveSquid, eneFly.durationSquidMove, eneFly.durationBetweentSquidMove, eneFly.isMoveRound, eneFly.isLoopMoveAroud, eneFly.delayStartMoveAround, eneFly.delayNextMoveAround, eneFly.nextSwad, eneFly.isSwapped, eneFly.isMoveType2, eneFly.durationNextPointV2, eneFly.durationTransit, eneFly.durationMove2, eneFly.speedMove2, eneFly.pathsV2, eneFly.isNewApear, eneFly.isSwappedEnemy, eneFly.durationSwap, eneFly.totalPointSwapp, eneFly.pathsPointSwap, eneFly.idSwapp, eneFly.isTeleEnemy, eneFly.timeBetwenMove, eneFly.durationMoveTele, eneFly.flyEndless, timedelayMoveEndless);
        // With checkMove set, the path duration is passed as the first argument of StartNew;
        // otherwise both arguments are zero.
        if (checkMove)
        {
            enemy.StartNew(eneFly.durationMove, 0);
        }
        else
        {
            enemy.StartNew(0, 0);
        }
    }

    void Update()
    {
        // Checked only while Playing, so a pause cannot end the wave.
        if (startCheckEnd && GameManager.state == GameManager.State.Playing)
        {
            if (count <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Returns null when no asset exists at DataEnemy/fileName.
    /// </summary>
    public static JsonData loadData(string fileName)
    {
        TextAsset data = (TextAsset)Resources.Load("DataEnemy/" + fileName);
        if (data != null)
        {
            return JsonMapper.ToObject(data.text);
        }
        return null;
    }

    /// <summary>
    /// Deserializes through JsonFx instead of LitJson; unlike the overload above, it does not check
    /// for a missing asset.
    /// </summary>
    public static T loadData<T>(string fileName)
    {
        TextAsset data = (TextAsset)Resources.Load("DataEnemy/" + fileName);
        return JsonReader.Deserialize<T>(data.ToString());
    }
}
