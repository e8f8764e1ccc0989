/*
 * Exposes a tribe's growth state and an integer agent capacity, both read-only.
 */
namespace RALVALOR.Core.Models.Tribe.Growth
{
    public interface ITribeGrowthService
    {
        ITribeGrowth Growth { get; }
        int AgentCapacity { get; }
    }
}
