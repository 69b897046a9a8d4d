using UnityEngine;

public class MGAttachExistance : MonoBehaviour
{
}
