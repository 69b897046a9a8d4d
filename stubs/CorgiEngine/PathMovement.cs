// Stand-in for Corgi Engine's PathMovement (with this game's ReinitStartPoint): keeps the point its path starts from.
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PathMovement : MonoBehaviour
    {
        Vector3 startPoint;

        void Awake() { startPoint = transform.position; }

        public void ReinitStartPoint() { startPoint = transform.position; }
    }
}
