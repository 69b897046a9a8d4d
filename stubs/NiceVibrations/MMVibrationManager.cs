// Stand-in for More Mountains' Nice Vibrations (MMVibrationManager, HapticTypes): a device without haptics, so Haptic does nothing.
namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection, MediumImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) { }
    }
}
