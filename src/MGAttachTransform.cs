using UnityEngine;

public class MGAttachTransform : MonoBehaviour
{
}
