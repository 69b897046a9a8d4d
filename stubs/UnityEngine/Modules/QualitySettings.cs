// Stand-in for Unity's UnityEngine.QualitySettings: keeps the settings that are set.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
