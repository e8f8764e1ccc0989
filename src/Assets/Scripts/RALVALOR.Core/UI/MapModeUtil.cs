/*
 * Maps each MapMode to its on/off state at start and to a Unity key code. Any value without a case
 * throws ArgumentOutOfRangeException, so a new MapMode member needs a case in both switches.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.UI
{
    /// <summary>
    /// Extension methods for <see cref="MapMode"/>.
    /// </summary>
    public static class MapModeExtensions
    {
        public static bool EnabledAtStart(this MapMode mapMode)
        {
            // All three declared modes start disabled.
            return mapMode switch {
                MapMode.Lighting     => false,
                MapMode.Interactions => false,
                MapMode.Behaviour    => false,
                _                    => throw new ArgumentOutOfRangeException(nameof(mapMode), mapMode, null)
            };
        }

        public static KeyCode ToKeyCode(this MapMode mapMode) {
            return mapMode switch {
                MapMode.Lighting     => KeyCode.L,
                MapMode.Interactions => KeyCode.I,
                MapMode.Behaviour    => KeyCode.H,
                _                    => throw new ArgumentOutOfRangeException(nameof(mapMode), mapMode, null)
            };
        }
    }
}
