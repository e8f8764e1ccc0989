/*
 * The counterpart that exposes LightEmittingModifiers under the same LightEmitting property name.
 */
namespace RALVALOR.Core.Balancings.Buildings.Lightings
{
    public interface IHasLightEmittingModifiers
    {
        LightEmittingModifiers LightEmitting { get; }
    }
}
