/*
 * A base component whose StartSpawn does nothing; subclasses can override it.
 */
using UnityEngine;

public class BaseSpawner : MonoBehaviour
{
    public virtual void StartSpawn()
    {
    }
}
