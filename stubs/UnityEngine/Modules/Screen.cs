// Stand-in for Unity's UnityEngine.Screen and Resolution: a 1080x1920 portrait phone screen whose resolution can be set.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        static int m_Width = 1080;
        static int m_Height = 1920;

        public static int width { get { return m_Width; } }
        public static int height { get { return m_Height; } }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = m_Width, height = m_Height }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            m_Width = width;
            m_Height = height;
        }
    }
}
