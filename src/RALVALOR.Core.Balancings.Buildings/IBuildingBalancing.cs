/*
 * Per-building tuning: resource costs, local storage, area and explore radii, primary and
 * secondary assignable agent counts, and a refund fraction.
 */
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings
{
    public interface IBuildingBalancing
    {
        IResources Costs { get; }

        int LocalStorageCapacity { get; }
        
        int AreaRadius { get; }

        int NumberOfAssignableAgents { get; }

        int NumberOfSecondaryAssignableAgents { get; }

        int ExploreRadius { get; }
        
        float RefundFraction { get; }
    }
}
