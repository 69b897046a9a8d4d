using UnityEngine;

public class BulletController : MonoBehaviour
{
}
