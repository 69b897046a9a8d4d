/*
 * Pulls the player toward this object every frame at a speed chosen by pullType and clamped
 * between minSpeed and maxSpeed.
 */
using UnityEngine;

public class MGPullPlayer : MonoBehaviour
{
    public enum PullType { linear, additive, elastic}
    public PullType pullType;

    public float speed = 1f;
    float spd;
    public float minSpeed = 0.1f, maxSpeed = 12f;
    public float standardDistance = 4f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerController.Instance != null) {
            Vector3 _distance = transform.position - PlayerController.Instance.transform.position;
            Vector3 a_dir = _distance.normalized;
            switch (pullType) {
                case PullType.linear:
                    spd = speed;
                    break;
                case PullType.additive:
                    // Additive gets faster as the player closes in: at distance 2 with
                    // standardDistance 4, speed doubles.
                    spd = speed * (_distance.magnitude != 0 ? standardDistance / _distance.magnitude : 1);
                    break;
                case PullType.elastic:
                    // Elastic gets faster with distance: at 8 units with standardDistance 4, speed
                    // doubles.
                    spd = speed * (standardDistance != 0 ? _distance.magnitude / standardDistance : 1);
                    break;
            }

            spd = Mathf.Clamp(spd, minSpeed, maxSpeed);

            // At zero distance the normalized direction is zero, so the player does not move.
            PlayerController.Instance.transform.position += a_dir * spd * Time.deltaTime;
        }
    }
}
