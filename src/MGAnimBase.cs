using UnityEngine;

public class MGAnimBase : MonoBehaviour
{
}
