/*
 * Callback that carries a new wind strength as a float.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    public delegate void WindStrengthChangedHandler(float strength);
}
