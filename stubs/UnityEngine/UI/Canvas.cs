// Stand-in for Unity's UnityEngine.Canvas: holds its sorting order.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
