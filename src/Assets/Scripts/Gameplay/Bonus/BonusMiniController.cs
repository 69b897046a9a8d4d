/*
 * Runs a falling pickup that, when it touches the Player, turns on the player's mini ship matching
 * its index and then goes back to the pool. Like BonusController, it stops while paused and
 * despawns below y = -10.
 */
using UnityEngine;

public class BonusMiniController : MonoBehaviour
{
    public SpriteRenderer sprBonus;
    public Sprite[] sprMini;
    public float speed = 2f;

    Transform mTrans;
    int typeMini;
    bool taken;

    void Awake()
    {
        mTrans = transform;
    }

    void OnEnable()
    {
        taken = false;
    }

    public void SetType(int index)
    {
        typeMini = index;
        // Indexes outside sprMini leave the sprite unchanged.
        if (sprBonus != null && index >= 0 && index < sprMini.Length)
        {
            sprBonus.sprite = sprMini[index];
        }
    }

    void Update()
    {
        if (taken || GameManager.state == GameManager.State.Pause)
        {
            return;
        }
        mTrans.position += Vector3.down * speed * Time.deltaTime;
        if (mTrans.position.y <= -10f)
        {
            PoolUtils.Despawn(mTrans, 0f);
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (taken || !c.CompareTag("Player"))
        {
            return;
        }
        // Set before the effect so repeated triggers do nothing; OnEnable clears it for pool
        // reuse.
        taken = true;
        Player player = Player.Instance;
        // The index must fit miniShip, otherwise the pickup is only despawned.
        if (player != null && typeMini >= 0 && typeMini < player.miniShip.Length)
        {
            player.miniShip[typeMini].SetActive(true);
            Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_COIN);
            player.SpawEffectTakeBonus();
        }
        PoolUtils.Despawn(mTrans, 0f);
    }
}
