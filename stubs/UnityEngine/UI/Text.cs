// Stand-in for Unity's UnityEngine.UI.Text: holds its string (null becomes empty, as in Unity) and font sizes.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        public int fontSize { get; set; } = 14;

        public int resizeTextMaxSize { get; set; } = 40;
    }
}
