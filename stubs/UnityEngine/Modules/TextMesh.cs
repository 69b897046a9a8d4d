// Stand-in for Unity's UnityEngine.TextMesh: holds its text and anchor.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public TextAnchor anchor { get; set; }
    }
}
