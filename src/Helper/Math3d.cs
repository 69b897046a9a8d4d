using UnityEngine;

public static class Math3d
{
}
