using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;
}
