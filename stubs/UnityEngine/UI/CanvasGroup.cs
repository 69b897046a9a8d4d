// Stand-in for Unity's UnityEngine.CanvasGroup: holds the group's alpha and whether it blocks raycasts.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool blocksRaycasts { get; set; } = true;
    }
}
