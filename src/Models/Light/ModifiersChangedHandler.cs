/*
 * Parameterless handler type used by ILightEmitting.OnModifiersChanged.
 */
namespace RALVALOR.Core.Models.Light
{
    public delegate void ModifiersChangedHandler();
}
