/*
 * Empty MonoBehaviour with no fields or behaviour of its own.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class WaveController : MonoBehaviour
{
}
