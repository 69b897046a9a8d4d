/*
 * Component that only carries a public damage amount on its GameObject and runs no logic of its
 * own.
 */
using UnityEngine;

public class BulletDrone8 : MonoBehaviour
{
    public float damage;
}
