using UnityEngine;

public class MGBaseAnimEvent : MonoBehaviour
{
}
