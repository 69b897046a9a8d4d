// Stand-in for Unity's UnityEngine.UI.RawImage: holds the texture it shows.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
