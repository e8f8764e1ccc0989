/*
 * Callback that carries the fog-of-war hidden color as a Unity Color.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.FogOfWar
{
    public delegate void HiddenColorChangedHandler(Color color);
}
