/*
 * Callback that carries the fog-of-war explored color as a Unity Color.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.FogOfWar
{
    public delegate void ExploredColorChangedHandler(Color color);
}
