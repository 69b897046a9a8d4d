using UnityEngine;

public class BaseSpawner : MonoBehaviour
{
}
