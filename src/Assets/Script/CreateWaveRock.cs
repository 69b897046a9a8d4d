/*
 * Component with no members or behavior of its own.
 */
using UnityEngine;

public class CreateWaveRock : MonoBehaviour
{
}
