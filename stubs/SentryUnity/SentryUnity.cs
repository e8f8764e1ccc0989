// Stand-in for Sentry.Unity (Sentry's Unity integration, not served), on top of the real Sentry package: the options
// callback asset the game derives from.
using System;
using Sentry;
using UnityEngine;

namespace Sentry.Unity
{
    public class SentryUnityOptions : SentryOptions
    {
    }

    public abstract class SentryRuntimeOptionsConfiguration : ScriptableObject
    {
        public abstract void Configure(SentryUnityOptions options);
    }
}
