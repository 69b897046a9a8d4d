using UnityEngine;

public partial class Enemy
{
    partial void RegisterAlive(bool alive)
    {
        if (alive)
        {
            if (!GameManager.aliveEnemies.Contains(this))
            {
                GameManager.aliveEnemies.Add(this);
            }
        }
        else
        {
            GameManager.aliveEnemies.Remove(this);
        }
    }

    partial void OnKilled()
    {
        GameManager.aliveEnemies.Remove(this);
        if (GameManager.Instance != null && (GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament))
        {
            if (UIGameplay.instance != null && UIGameplay.instance.scoreController != null)
            {
                UIGameplay.instance.scoreController.AddPoint(pointForDie);
            }
        }
        if (dropBonus && !boss && PlayerController.Instance != null && !ItemManager.IsPVPRandomShip())
        {
            int randomType = BonusController.GetRandomType(PlayerController.Instance.typeBull, PlayerController.Instance.levelBull);
            if (randomType != -1 && BonusController.IsDropBonusTimePass(randomType))
            {
                BonusController bonusController = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
                bonusController.SetType(randomType);
            }
        }
    }

    partial void OnGoneFromWave()
    {
        if (!boss && !enemyOld && !dontDestroy && (countedInWave || name.StartsWith("MiniEnemy")))
        {
            SpawnEnemy.count--;
        }
    }
}
