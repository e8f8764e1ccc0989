/*
 * An empty subtype of IEventDefinition that adds no members to implement.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public interface IScheduledEventDefinition : IEventDefinition
    {
    }
}
