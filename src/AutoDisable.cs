/*
 * Deactivates its GameObject a set time after each enable. The default lifeTime of -1 keeps it
 * active. A value of 0 deactivates it on the next Update.
 */
using UnityEngine;

public class AutoDisable : MonoBehaviour
{
    public float lifeTime = -1;
    private float currentLifeTime = -1;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        // -1 means the timer is off. Any value above -1 but not above 0 deactivates the object
        // once, for example after counting down from 2.
        if (currentLifeTime > 0)
        {
            currentLifeTime -= Time.deltaTime;
        }
        else if (currentLifeTime > -1)
        {
            currentLifeTime = -1;
            gameObject.SetActive(false);
        }
    }

    protected virtual void OnDisable()
    {
        currentLifeTime = -1;
    }

    protected virtual void OnEnable()
    {
        currentLifeTime = lifeTime;
    }

    public virtual void SetLifeTime(float lifeTime)
    {
        this.lifeTime = lifeTime;
        this.currentLifeTime = lifeTime;
    }
}
