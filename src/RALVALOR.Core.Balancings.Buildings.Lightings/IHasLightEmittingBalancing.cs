/*
 * Lets a balancing type expose a LightEmittingBalancing through its LightEmitting property.
 */
namespace RALVALOR.Core.Balancings.Buildings.Lightings
{
    public interface IHasLightEmittingBalancing
    {
        LightEmittingBalancing LightEmitting { get; }
    }
}
