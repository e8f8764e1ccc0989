/*
 * Extends the influenceable value with a discontent offset, a production outcome change and an
 * agent-loss flag.
 */
namespace RALVALOR.Core.Models.Tribe.Stability
{
    public interface IStability : IInfluenceableValue
    {
        int DiscontentOffset { get; }
        float ProductionOutcomeChange { get; }
        bool ChangeCostsAgentLoss { get; }
    }
}
