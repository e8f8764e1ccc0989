/*
 * Extends the influenceable value with a flag for whether changes cost agents.
 */
namespace RALVALOR.Core.Models.Tribe.Tolerance
{
    public interface ITolerance : IInfluenceableValue
    {
        bool ChangeCostsAgentLoss { get; }
    }
}
