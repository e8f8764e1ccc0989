/*
 * Handler signature receiving health as an unnamed (float, float) tuple.
 */
using System;

namespace RALVALOR.Core.Models.Locust.Hives
{
    public delegate void HealthChangedHandler((float, float) health);
}
