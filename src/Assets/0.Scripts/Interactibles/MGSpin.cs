/*
 * Spins its transform around Z by speed degrees per second after an optional start delay. On
 * enable, speed can be rerolled from a range. It is negated for objects left of x = 0 when
 * reverseOnNegX is set. The rotation can be reset on enable, on disable, or through Restart.
 */
using UnityEngine;

public class MGSpin : MonoBehaviour
{
    public float speed = 1f;
    float actualSpeed = 1f;
    public float startDelay = 0;
    float curDelay = 0;
    public bool reverseOnNegX;
    public bool zeroOnEnable;
    public bool zeroOnDisable;
    public float[] randomOnEnable;

    void Update()
    {
        if(curDelay > 0)
        {
            curDelay -= Time.deltaTime;
        }
        else
        {
            if (actualSpeed != 0)
                transform.Rotate(0, 0, Time.deltaTime * actualSpeed);
        }
    }

    private void OnEnable()
    {
        // Only a two-element array counts as a range; any other length keeps the current speed.
        if (randomOnEnable.Length == 2)
            speed = Random.Range(randomOnEnable[0], randomOnEnable[1]);

        curDelay = startDelay;
        // The direction is fixed at enable time; moving across x = 0 later does not flip the spin.
        actualSpeed = (reverseOnNegX && transform.position.x < 0) ? -speed : speed;

        if (zeroOnEnable)
            transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    private void OnDisable()
    {
        if(zeroOnDisable)
        {
            if (gameObject != null)
                transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }

    public void Restart()
    {
        transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
