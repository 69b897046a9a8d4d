/*
 * Player ship controller; the instance woken last is kept in the static Instance. Each frame it
 * counts down a timed debuff. While the pointer is held, it moves the ship toward the pointer plus
 * the offset captured at press time, clamped to the play area and limited to moveSpeed units per
 * second. LevelBullUp raises the bullet level and saves it in levelBulletSave, so that
 * UpdateLevelBull can restore it after a bullet type change.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    public int typeBull;
    public int levelBull;
    public int levelBulletSave;
    public int maxLevelBull = 9;
    public bool super;

    public bool canMove = true;
    public bool canMoveY = true;
    public float moveSpeed = 20f;
    public Vector2 limitMin = new Vector2(-3.8f, -6.27f);
    public Vector2 limitMax = new Vector2(3.8f, 6.27f);

    public Transform TransformPref;
    public MGShield frontShield;
    public MGShipSkin currentMGShipSkin;

    public bool hasEBomb;
    public ParticleSystem psEBomb;
    public ParticleSystem psEBomb_Fire;
    public ParticleSystem psFireMuzzle;

    public PlayerDebuff currentDebuff = PlayerDebuff.NONE;
    float debuffRemain;
    Vector3 dragOffset;
    bool dragging;

    void Awake()
    {
        Instance = this;
        if (TransformPref == null)
        {
            TransformPref = transform;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// super is set only when the level was already at max before this call. Example with max 9:
    /// going from 8 with +1 gives 9 without super, and the next call sets super.
    /// </summary>
    public void LevelBullUp(int amount)
    {
        if (levelBull >= maxLevelBull)
        {
            super = true;
        }
        levelBull = Mathf.Clamp(levelBull + amount, 0, maxLevelBull);
        levelBulletSave = levelBull;
    }

    public void UpdateLevelBull(int type)
    {
        typeBull = type;
        levelBull = Mathf.Clamp(levelBulletSave, 0, maxLevelBull);
    }

    public void ApplyDebuff(PlayerDebuff debuffType, float duration)
    {
        currentDebuff = debuffType;
        debuffRemain = duration;
    }

    void Update()
    {
        if (currentDebuff != PlayerDebuff.NONE)
        {
            debuffRemain -= Time.deltaTime;
            if (debuffRemain <= 0f)
            {
                currentDebuff = PlayerDebuff.NONE;
            }
        }

        // Without movement or a main camera the drag is dropped, so a new press is needed to start
        // it again.
        if (!canMove || Camera.main == null)
        {
            dragging = false;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Storing the offset keeps the ship from jumping onto the pointer when the press
            // starts.
            dragOffset = transform.position - PointerWorld();
            dragging = true;
        }
        if (!Input.GetMouseButton(0))
        {
            dragging = false;
        }
        if (dragging)
        {
            Vector3 goal = PointerWorld() + dragOffset;
            if (currentDebuff == PlayerDebuff.Disoriented)
            {
                // Disoriented mirrors the target across x = 0 before it is clamped.
                goal.x = -goal.x;
            }
            Vector3 pos = transform.position;
            goal.x = Mathf.Clamp(goal.x, limitMin.x, limitMax.x);
            // With canMoveY off, the ship keeps its current height.
            goal.y = canMoveY ? Mathf.Clamp(goal.y, limitMin.y, limitMax.y) : pos.y;
            goal.z = pos.z;
            transform.position = Vector3.MoveTowards(pos, goal, moveSpeed * Time.deltaTime);
        }
    }

    Vector3 PointerWorld()
    {
        // The pointer is flattened to z = 0, and the ship keeps its own z through goal.z.
        Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        p.z = 0f;
        return p;
    }
}
