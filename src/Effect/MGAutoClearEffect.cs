using UnityEngine;

public class MGAutoClearEffect : MonoBehaviour
{
}
