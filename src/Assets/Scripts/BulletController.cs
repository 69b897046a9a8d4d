/*
 * Moves a pooled bullet. Each frame it turns toward a live target at turnSpeed degrees per second,
 * advances along its local up axis, and despawns once its age passes lifeTime or it leaves the
 * area of x within ±5 and y within ±8. Three setup methods share a private Setup for damage,
 * speed, target, type and optional sprite and sorting order. Hits can cut damage by a percentage,
 * and a bullet whose damage drops below 1 despawns with an impact effect. Destroy2 acts only while
 * the object is active, so repeated calls do nothing.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float dmg;
    public float speed;
    public bool InvisibleBullet;
    public bool isSkill10;
    public float turnSpeed = 180f;
    public float lifeTime = 5f;
    public string impactName = "EffHitBull7";
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;

    int typeBullet;
    Transform target;
    float life;
    Transform mTransform;

    public static Transform SpawnImpact(string impactName, Vector3 position, Quaternion rotation, ImpactType type = ImpactType.BulletImpact)
    {
        Transform impact = PoolUtils.Spawn(impactName, position, rotation);
        if (impact != null && type == ImpactType.DeadExplosion)
        {
            Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);
        }
        return impact;
    }

    void Awake()
    {
        mTransform = transform;
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
    }

    void OnEnable()
    {
        // Pooled bullets are re-enabled on reuse, so the age restarts here.
        life = 0f;
    }

    public int GetTypeBullet()
    {
        return typeBullet;
    }

    public void setBull(int indexSprite, int sortingOrder, float dmg, float speed, Transform target, int typeBullet, int level, float turnSpeed, float scale, float lifeTime, int offsetOrder)
    {
        Setup(indexSprite, sortingOrder + offsetOrder, dmg, speed, target, typeBullet);
        // A turn speed, scale or life time of zero or less keeps the current value.
        if (turnSpeed > 0f)
        {
            this.turnSpeed = turnSpeed;
        }
        if (scale > 0f)
        {
            mTransform.localScale = Vector3.one * scale;
        }
        if (lifeTime > 0f)
        {
            this.lifeTime = lifeTime;
        }
    }

    public void setBullMini(int indexSprite, int sortingOrder, float dmg, float speed, Transform target = null, int typeBullet = 100)
    {
        Setup(indexSprite, sortingOrder, dmg, speed, target, typeBullet);
    }

    public void setBulletRocketMini(float dmg, float speed, Transform target, float turnRate)
    {
        // Minus one for both sprite index and sorting order keeps the current sprite and order,
        // and the type is fixed at 102.
        Setup(-1, -1, dmg, speed, target, 102);
        // turnRate counts full turns per second, so 0.5 gives 180 degrees per second.
        turnSpeed = 360f * turnRate;
    }

    void Setup(int indexSprite, int sortingOrder, float dmg, float speed, Transform target, int typeBullet)
    {
        this.dmg = dmg;
        this.speed = speed;
        this.target = target;
        this.typeBullet = typeBullet;
        life = 0f;
        if (spriteRenderer != null)
        {
            // A negative or out-of-range index leaves the current sprite in place.
            if (indexSprite >= 0 && indexSprite < sprites.Length)
            {
                spriteRenderer.sprite = sprites[indexSprite];
            }
            if (sortingOrder >= 0)
            {
                spriteRenderer.sortingOrder = sortingOrder;
            }
        }
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (target != null && target.gameObject.activeInHierarchy)
        {
            Vector3 dir = target.position - mTransform.position;
            // Atan2 measures from +x, and subtracting 90 aligns the sprite's up axis: a target
            // straight above gives atan2(1,0)=90, then 0.
            float want = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f;
            float z = Mathf.MoveTowardsAngle(mTransform.eulerAngles.z, want, turnSpeed * dt);
            mTransform.rotation = Quaternion.Euler(0f, 0f, z);
        }
        mTransform.position += mTransform.up * speed * dt;
        life += dt;
        Vector3 p = mTransform.position;
        // Despawning because of timeout or bounds shows no impact effect.
        if (life >= lifeTime || p.y > 8f || p.y < -8f || p.x > 5f || p.x < -5f)
        {
            Destroy2(false);
        }
    }

    public void DecreaseDamageAfterHitEnemy(float percent)
    {
        // With 50 damage and percent 30, damage becomes 35; once it falls under 1 the bullet is
        // destroyed with an impact.
        dmg -= dmg * percent / 100f;
        if (dmg < 1f)
        {
            Destroy();
        }
    }

    public void Destroy()
    {
        Destroy2(true);
    }

    public void Destroy2(bool showImpact)
    {
        // Returns early if already inactive, so a second call spawns no second impact and does not
        // despawn again.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (showImpact)
        {
            SpawnImpact(impactName, mTransform.position, Quaternion.identity);
        }
        target = null;
        PoolUtils.Despawn(mTransform);
        // Deactivates directly if the pool left the object active.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
