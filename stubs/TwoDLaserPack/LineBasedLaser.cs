// Stand-in for 2D Laser Pack's LineBasedLaser (with this game's ActiveSubList/SetArcY): holds the settings; nothing is drawn.
using UnityEngine;

namespace TwoDLaserPack
{
    public class LineBasedLaser : MonoBehaviour
    {
        int activeSubCount;
        float arcYMin;
        float arcYMax;

        public void ActiveSubList(int count) { activeSubCount = count; }

        public void SetArcY(float min, float max)
        {
            arcYMin = min;
            arcYMax = max;
        }
    }
}
