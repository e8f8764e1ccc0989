/*
 * Read-only tuning for one monument district: radius bounds, a resource cap, the progress step and
 * task settings, plus construct probabilities looked up by shape category.
 */
using RALVALOR.Core.Models.Monument.Districts.Constructs;

namespace RALVALOR.Core.Balancings.Monument.Districts
{
    public interface IMonumentDistrictBalancing
    {
        int MinRadius { get; }
        int MaxRadius { get; }
        float MaxResources { get; }
        float ProgressIncrements { get; }
        Task.MonumentDistrictTaskBalancing TaskBalancing { get; }
        float DeliveredResourcesForConstruct { get; }
        /// <summary>
        /// The base and increase getters both take a construct shape category, so each category has
        /// its own pair of values.
        /// </summary>
        float GetConstructBaseProbability(MonumentDistrictConstructShapeCategory category);
        float GetConstructProbabilityIncrease(MonumentDistrictConstructShapeCategory category);
    }
}
