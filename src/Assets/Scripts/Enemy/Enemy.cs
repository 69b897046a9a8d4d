using UnityEngine;

public class Enemy : MonoBehaviour
{
}
