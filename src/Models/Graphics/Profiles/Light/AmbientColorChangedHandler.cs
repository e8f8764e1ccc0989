/*
 * Callback that carries a new ambient light color.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Light
{
    public delegate void AmbientColorChangedHandler(Color color);
}
