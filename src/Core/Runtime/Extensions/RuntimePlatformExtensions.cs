/*
 * Gives platform-specific answers for a Unity RuntimePlatform: a feature flag for light cookies
 * and a short label for telemetry.
 */
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class RuntimePlatformExtensions
    {
        public static bool SupportsCustomRenderTextureAsLightCookie(this RuntimePlatform runtimePlatform)
        {
            // Only the macOS player is excluded; the macOS editor still returns true.
            return runtimePlatform != RuntimePlatform.OSXPlayer;
        }

        public static string ToTelemetryString(this RuntimePlatform runtimePlatform)
        {
            // Unlisted platforms fall back to the enum name, so LinuxPlayer stays "LinuxPlayer".
            return runtimePlatform switch
            {
                RuntimePlatform.OSXEditor => "macOSEditor",
                RuntimePlatform.OSXPlayer => "macOS",
                RuntimePlatform.WindowsPlayer => "Windows",
                RuntimePlatform.WindowsEditor => "WindowsEditor",
                _ => runtimePlatform.ToString()
            };
        }
    }
}
