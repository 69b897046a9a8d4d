using UnityEngine;

public class BossMove : MonoBehaviour
{
}
