/*
 * Configures Sentry's Unity options at runtime from an asset created through the editor menu. The
 * environment name is the game's environment lowercased with the invariant culture, so the
 * player's locale cannot change it, and every event has its device name cleared before it is sent.
 */
using System.Globalization;
using Sentry.Unity;
using UnityEngine;

namespace RALVALOR.Core.Util.CrashReporting
{
    [CreateAssetMenu(fileName = "SentryOptionsConfigureCallback", menuName = "RALVALOR/Sentry/SentryOptionsConfigureCallback")]
    public class SentryScriptableOptionsConfiguration : SentryRuntimeOptionsConfiguration
    {
        public override void Configure(SentryUnityOptions options)
        {
            options.Environment = GameSettings.Environment.ToString().ToLower(CultureInfo.InvariantCulture);
            options.SetBeforeSend(evt =>
            {
                evt.Contexts.Device.Name = null; // removes host name
                return evt;
            });
        }
    }
}
