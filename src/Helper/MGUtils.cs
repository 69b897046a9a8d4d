using UnityEngine;

public static class MGUtils
{
}
