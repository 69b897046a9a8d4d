/*
 * Drives a falling bomb that moves down its own axes each frame. It sets the ActiveBoob animator
 * integer when it comes within 3 units of the player, drops below world y -4, or hits the floor, a
 * clearing zone, a shield or certain player bullets. Explosive stops it, swaps the sprites for the
 * effect, grows the collider and despawns it 0.75 s later, while touching the player despawns it
 * at once. SetNew restores the start state on every enable so a pooled bomb starts over.
 */
using DG.Tweening;
using UnityEngine;

public class Ebomb : MonoBehaviour
{
    public float speed = 3f;
    public Animator animBomb;
    public SpriteRenderer bomb1, bomb2;
    public CircleCollider2D collider;
    public GameObject effect;
    public AudioClip bomdExplo;


    private Transform mTransform, mTransformChar;
    private bool isActiveBomd;
    private float initSpeed;

    private void Awake()
    {
        mTransform = transform;
        // Kept so SetNew can restore the inspector speed after Explosive sets it to 0.
        initSpeed = speed;
        // Reads the player singleton in Awake, so it must exist before any bomb is created.
        mTransformChar = PlayerController.Instance.TransformPref;
    }
    private void OnEnable()
    {
        SetNew();
    }
    public void SetNew()
    {
        // Returns the collider to its small radius after Explosive's tween to 1.5; bomb2 starts
        // fully transparent.
        collider.radius = .2f;
        bomb1.enabled = true;
        bomb2.enabled = true;
        bomb2.color = new Color(1, 1, 1, 0);
        effect.gameObject.SetActive(false);
        isActiveBomd = false;
        speed = initSpeed;
    }


    private void Update()
    {
        mTransform.Translate(Vector3.down * Time.deltaTime * speed);

        // Distance and height are tested only until the bomb activates; afterwards only triggers
        // call ActiveBomb.
        if (!isActiveBomd && PlayerController.Instance.TransformPref != null)
        {
            if (Vector3.Distance(transform.position, PlayerController.Instance.TransformPref.position) < 3f)
            {
                ActiveBomb();

            }
            if (transform.position.y < -4f)
            {
                ActiveBomb();

            }
        }
    }
    void ActiveBomb()
    {
        isActiveBomd = true;
        animBomb.SetInteger("ActiveBoob", 1);
    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            HitFlore();
        }
        else if (c.CompareTag("destroyall"))
        {
            ActiveBomb();
        }
        else if (c.CompareTag("flore"))
        {
            ActiveBomb();
        }
        else if (c.CompareTag("shield"))
        {
            ActiveBomb();
            PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2, Quaternion.identity);

        }
        else if (c.CompareTag("bull"))
        {
            var p = PlayerController.Instance;
            if (p != null)
            {
                if (p.typeBull == 8)
                {
                    var c1 = c.GetComponent<BulletController>();
                    if (c1.GetTypeBullet() == (int)TypeBullet.Type31_1)
                    {
                        ActiveBomb();
                        PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2, Quaternion.identity);
                    }
                }
              

              
                if (p.typeBull == 9)
                {
                    var c1 = c.GetComponent<BulletController>();
                    if (c1.GetTypeBullet() == (int)TypeBullet.Type56)
                    {
                        ActiveBomb();
                    }
                }
            }

        }
    }

    public void Explosive()
    {
        SoundManager.instance.PlaySoundFx(bomdExplo);
        speed = 0f;
        bomb1.enabled = false;
        bomb2.enabled = false;
        effect.gameObject.SetActive(true);
        // Grows the collider radius to 1.5 over 0.25 s, so the blast reaches further; the despawn
        // follows 0.5 s after the tween ends.
        DOTween.To(() => { return collider.radius; },
            x => { collider.radius = x; },
            1.5f, .25f);
        // Invoked by method name, so renaming HitFlore breaks this call without a compile error.
        Invoke("HitFlore", .75f);
    }
    public void HitFlore()
    {
        PoolUtils.Despawn(mTransform);
    }
}
