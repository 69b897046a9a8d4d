using UnityEngine;

public class TimeController : MonoBehaviour
{
}
