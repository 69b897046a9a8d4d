/*
 * Holds a public waypoint array and an original-position flag, and caches its Transform in Awake;
 * its gizmo hook draws nothing.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class EMove : MonoBehaviour
    {
        /// the waypoints to go through
        public Vector3[] paths;

        private Vector3 originalPosition;

        public bool originalPositionSet;
        private Transform mTransform;
        void Awake()
        {
            mTransform = transform;
        }
        void OnDrawGizmos()
        {
        }
    }
}
