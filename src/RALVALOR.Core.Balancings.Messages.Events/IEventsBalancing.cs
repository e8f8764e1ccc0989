/*
 * Event pacing: probability settings, timespan length in ticks, events per timespan, and the
 * minimum tick gap between events.
 */
namespace RALVALOR.Core.Balancings.Messages.Events
{
    public interface IEventsBalancing
    {
        EventProbabilityBalancing Probability { get; }

        int TicksPerEventTimespan { get; }

        int EventsPerTimespan { get; }

        int MinTicksBetweenEvents { get; }
    }
}
