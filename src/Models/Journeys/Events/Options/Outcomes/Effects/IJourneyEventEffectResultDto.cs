/*
 * An empty interface with no base and no members.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public interface IJourneyEventEffectResultDto
    {
    }
}
