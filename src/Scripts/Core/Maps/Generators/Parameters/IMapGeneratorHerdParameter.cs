/*
 * Herd placement settings: capacity, a range for the number of animals, and a radius, plus the
 * inherited distance-from-center settings.
 */
namespace RALVALOR.Core.Maps.Generators.Parameters
{
    public interface IMapGeneratorHerdParameter : IDistanceFromCenterParameter
    {
        int Capacity { get; }
        int NumberOfAnimalsMin { get; }
        int NumberOfAnimalsMax { get; }
        int Radius { get; }
    }
}
