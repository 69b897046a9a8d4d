/*
 * Plays one explosion for an MGEBull. When an id and a rotation step are set, it turns itself to
 * an angle stored per id, and that angle grows by the step with each explosion sharing the id, so
 * successive explosions fan out. It then fires either the shot controller or a single shot whose
 * speed is scaled by the owner's speedMult. Finally it plays sound and particles and deactivates,
 * either at once or after disableDelay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGEBullExplosion : MonoBehaviour
{
    [Tooltip("Rotation degrees to add after each shot.")]
    public float explosionRotateStep;
    [Tooltip("Must not be null or empty for rotation step to work.")]
    public string explosionId;
    /// <summary>
    /// Static, so the angle for an id is shared by every explosion instance.
    /// </summary>
    public static Dictionary<string, float> currentRotation = new Dictionary<string, float>();
    public ParticleSystem ps;
    public AudioSource aSrc;

    public UbhShotCtrl ctrl;
    public UbhBaseShot shot;
    public float disableDelay;
    public MGEBull owner;

    private float shotOriSpeed;

    IEnumerator DelayDisable()
    {
        yield return new WaitForSeconds(disableDelay);
        gameObject.SetActive(false);
    }

    public void Explode()
    {
        if (explosionRotateStep != 0 && !string.IsNullOrEmpty(explosionId))
        {
            // The first explosion for an id uses 0 degrees, and later ones add the step to the
            // stored angle. With a step of 15, the angles are 0, 15, 30 and so on.
            float rot = 0;
            if (currentRotation.ContainsKey(explosionId))
            {
                rot = currentRotation[explosionId];
                rot += explosionRotateStep;
            }
            currentRotation.AddOrSet(explosionId, rot);
            transform.rotation = Quaternion.Euler(0, 0, rot);
        }
        if (ctrl != null)
        {
            ctrl.StartShotRoutine();
        }
        else if (shot != null)
        {
            // The base speed is captured on first use so the multiplier doesn't compound. With a
            // base of 5 and speedMult 2, every shot uses 10 instead of 10, then 20, then 40.
            if (shotOriSpeed == 0)
                shotOriSpeed = shot._BulletSpeed;
            // owner must already be set before this branch runs; MGEBull.Explode sets it before
            // calling here.
            shot._BulletSpeed = shotOriSpeed * owner.speedMult;
            shot.Shot();
        }

        if (aSrc != null)
            aSrc.Play();
        if (ps != null)
            ps.Play(true);
        if (disableDelay > 0)
            StartCoroutine(DelayDisable());
        else
            gameObject.SetActive(false);
    }
}
