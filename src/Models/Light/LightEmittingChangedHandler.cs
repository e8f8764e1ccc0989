/*
 * Parameterless handler type used by ILightEmitting.OnChanged.
 */
namespace RALVALOR.Core.Models.Light
{
    public delegate void LightEmittingChangedHandler();
}
