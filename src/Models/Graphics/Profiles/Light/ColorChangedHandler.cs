/*
 * Callback that carries a new light color as a Unity Color.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Light
{
    public delegate void ColorChangedHandler(Color color);
}
