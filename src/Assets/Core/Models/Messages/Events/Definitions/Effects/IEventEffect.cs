/*
 * Minimal effect shape that carries only a description string of what an event option does.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public interface IEventEffect
    {
        string Description { get; }
    }
}
