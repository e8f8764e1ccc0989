/*
 * Pairs a tier id with its resource costs.
 */
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Tiers
{
    public interface ITierDefinition
    {
        TierId Tier { get; }
        
        IResources Costs { get; }
    }
}
