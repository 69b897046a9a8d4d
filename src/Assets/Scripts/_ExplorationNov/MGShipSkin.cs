/*
 * Drives one ship skin's visuals. It keeps the skin's enabled child animators so their speed can
 * be set together. Outside the UI, it hides the lasers and freezes the intro animators until the
 * GameManager move counter reaches 2. It can also explode into shrinking physics pieces. OnEnable
 * plays a switch sound and turns the lasers back on once that counter is reached.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MGShipSkin : MonoBehaviour
{
    public GameObject[] laserContainers;
    public bool isUI;
    public ParticleSystem muzzle;
    public Animator anim;
    public GameObject[] deactivateOnDes;

    public GameObject[] deadExpPieces;
    public float[] expTorque = new float[] {2f, 3f};
    public float expForce = 4f;
    public float expGrav = 0f;

    private List<Animator> anims;

    public void SetSpeed(float spd)
    {
        if (anim != null) anim.speed = spd;
        if (anims != null)
        {
            foreach (Animator anim in anims)
            {
                anim.speed = spd;
            }
        }
    }

    protected virtual void Awake()
    {
        if (anim != null)
        {
            // Only animators already enabled at Awake are kept, and these are the ones that
            // DelayIntro freezes and PlayIntro re-enables.
            if (anims == null || anims.Count == 0)
            {
                // Get Ship Animators...
                Animator[] sans = anim.gameObject.GetComponentsInChildren<Animator>();
                anims = new List<Animator>();
                foreach (Animator san in sans)
                {
                    if (san.enabled)
                    {
                        anims.Add(san);
                    }
                }
            }
        }
    }

    protected virtual void Start()
    {
        if (anim != null)
        {
            anim.SetBool("IsUI", isUI);
        }

        // The delayed intro runs only outside the UI and only before countMove reaches 2.
        if (!isUI && GameManager.Instance.countMove < 2)
        {
            StartCoroutine(DelayIntro());
        }
    }

    public void PlayIntro()
    {
        if (anims != null)
        {
            foreach (Animator san in anims)
            {
                san.enabled = true;
            }
        }
    }

    protected virtual void OnEnable()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_SHIPSWITCH, false);
        if (GameManager.Instance != null && GameManager.Instance.countMove >= 2 && !isLasersActivated)
        {
            ActivateLasers(true);
        }
    }

    /// <summary>
    /// Starts true, so OnEnable does not turn on lasers that were never switched off.
    /// </summary>
    private bool isLasersActivated = true;
    public void ActivateLasers(bool isOn)
    {
        isLasersActivated = isOn;
        if (laserContainers != null)
        foreach (GameObject go in laserContainers)
        {
            if (go != null) go.SetActive(isOn);
        }
    }

    private IEnumerator DelayIntro()
    {
        ActivateLasers(false);
        // Waits about two frames' worth of time, so the animators run briefly before being frozen.
        yield return new WaitForSeconds(Time.deltaTime * 2f);
        // Wait until level is started
        if (anims != null)
        {
            foreach (Animator san in anims)
            {
                san.enabled = false;
            }
        }

        // Polls about once a frame until countMove reaches 2, then unfreezes the animators through
        // PlayIntro.
        while (GameManager.Instance.countMove < 2)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }

        PlayIntro();
    }

    public void Explode()
    {
        // If has default explosion pieces
        foreach (GameObject pieceBase in deadExpPieces)
        {
            if (pieceBase == null) continue;
            // Works on copies, so the templates in deadExpPieces stay in place. The copy takes the
            // template's world position and world scale because it has no parent.
            GameObject piece = Instantiate(pieceBase);
            piece.SetActive(true);
            piece.transform.parent = null;
            piece.transform.position = pieceBase.transform.position;
            piece.transform.localScale = pieceBase.transform.lossyScale;
            Rigidbody2D rig2d = piece.GetOrAddComponent<Rigidbody2D>();
            rig2d.gravityScale = expGrav;

            Vector3 dir;
            dir = new Vector3(MGUtils.GetRandomPosOrNeg(), MGUtils.GetRandomPosOrNeg());
            // The integer Range gives -20 to 19 for z. Passing the Vector3 to Rigidbody2D.AddForce
            // converts it to a Vector2, which drops z.
            dir.z += Random.Range(-20, 20);
            rig2d.AddForce(dir * expForce * Random.Range(0.7f, 1f), ForceMode2D.Impulse);

            rig2d.AddTorque(Random.value > 0.5f ? Random.Range(expTorque[0], expTorque[1]) : Random.Range(-expTorque[0], -expTorque[1]),
                ForceMode2D.Impulse);


            // Each piece shrinks to a fixed 0.001 scale over 1.5 seconds and is then destroyed;
            // the null check covers a piece that is already gone.
            DOTween.To(() => piece.transform.localScale, x => piece.transform.localScale = x,
                Vector3.one * 0.001f, 1.5f)
                .SetEase(Ease.InQuad)
                .OnComplete(() =>
                {
                    if (piece != null)
                    {
                        Destroy(piece.gameObject);
                    }
                });
        }
    }
}
