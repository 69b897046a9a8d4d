/*
 * Static music and sound settings, readable from anywhere without an instance.
 */
using UnityEngine;

public class Context : MonoBehaviour
{
    public static int musicSetting;
    public static int soundSetting;
}
