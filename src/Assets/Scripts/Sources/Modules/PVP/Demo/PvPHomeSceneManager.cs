/*
 * Component that holds a nested PvPModeType enum whose only value is Medium, 2.
 */
using UnityEngine;

namespace Game.UI
{
    public class PvPHomeSceneManager : MonoBehaviour
    {
        public enum PvPModeType
        {
            Medium = 2
        }
    }
}
