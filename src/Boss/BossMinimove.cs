using UnityEngine;

public class BossMinimove : MonoBehaviour
{
}
