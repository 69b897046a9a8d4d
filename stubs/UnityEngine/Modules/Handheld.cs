// Stand-in for Unity's UnityEngine.Handheld: there is no device activity indicator, so the call does nothing.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void StartActivityIndicator() { }
    }
}
