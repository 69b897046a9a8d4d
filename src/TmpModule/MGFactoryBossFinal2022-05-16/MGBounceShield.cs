/*
 * Shield that reacts to 2D collisions from objects on bounceLayer. It plays the impact particles
 * at the first contact point, knocks the shield effect away from the hit, tweens it back to its
 * rest position, and plays a bounce sound.
 */
using UnityEngine;
using DG.Tweening;

public class MGBounceShield : MGShield
{
    public LayerMask bounceLayer;
    public float shieldKnockDistance = 0.3f;
    Vector3 oriShieldPos;

    public AudioClip acBounce;

    Tween twnBounce;

    protected override void Awake()
    {
        base.Awake();

        // Rest position, captured once, that every knock returns to.
        oriShieldPos = psShield.transform.localPosition;
    }

    protected override void OnCollide(Collider2D collision)
    {
        base.OnCollide(collision);
    }

    public void Bounce(Transform projectile)
    {
        PlayBounceAnim();
    }


    public void PlayBounceAnim()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // OR-ing the object's layer bit into the mask leaves it unchanged only when that layer is
        // already in bounceLayer.
        if (psImpact != null && bounceLayer == (bounceLayer | (1 << collision.gameObject.layer)))
        {
            var cPoints = collision.contacts;
            if (cPoints.Length > 0)
            {
                psImpact.transform.position = cPoints[0].point;
                psImpact.Play(true);

                // A running return tween is killed and the shield snapped back to rest first, so
                // rapid hits do not stack offsets.
                if (twnBounce != null && twnBounce.IsActive())
                {
                    twnBounce.Kill();
                }

                psShield.transform.localPosition = oriShieldPos;

                // Pushed shieldKnockDistance (0.3 by default) away from the contact, then eased
                // back over 0.3 seconds.
                psShield.transform.position += (psShield.transform.position - (Vector3)cPoints[0].point).normalized * shieldKnockDistance;
                twnBounce = psShield.transform.DOLocalMove(oriShieldPos, 0.3f);

                if (acBounce != null)
                {
                    SoundManager.instance.PlaySoundFx(acBounce);
                }
            }
        }
    }
}
