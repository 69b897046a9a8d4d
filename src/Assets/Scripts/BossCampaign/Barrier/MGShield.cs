/*
 * Turns a shield on or off by playing or stopping its particle effect and enabling or disabling
 * its 2D collider. It plays an impact effect halfway between the shield and anything entering its
 * trigger; OnCollide is virtual so subclasses can add to the hit response.
 */
using UnityEngine;

public class MGShield : MonoBehaviour
{
    public bool isEngaged;
    public ParticleSystem psShield;
    public Collider2D col;
    public ParticleSystem psImpact;

    protected virtual void Awake()
    {

    }

    public void Engage(bool engaged)
    {
        // Calls that match the current state return early, so the particles are not restarted.
        if (isEngaged == engaged) return;
        if (psShield != null)
        {
            if (engaged) psShield.Play();
            else psShield.Stop();
        }
        if (col != null)
        {
            col.enabled = engaged;
        }
        isEngaged = engaged;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        OnCollide(collision);
    }

    protected virtual void OnCollide(Collider2D collision)
    {
        if (psImpact != null)
        {
            psImpact.transform.position = transform.position + (collision.transform.position - transform.position) * 0.5f;
            psImpact.Play();
        }
    }
}
