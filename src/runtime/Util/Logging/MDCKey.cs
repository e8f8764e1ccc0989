/*
 * Keys for values attached to the logging context, such as the tick, agent, quadrant, event and
 * position.
 */
namespace RALVALOR.Core.Util.Logging
{
    public enum MDCKey
    {
        Tick,
        AgentId,
        Quadrant,
        EventId,
        InnerConflict,
        SpiritualUpgradeTreeType,
        JourneyDestination,
        JourneyNumber,
        Position,
        Id
    }
}
