/*
 * The four options an event can offer, numbered one to four, so zero is not a member.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public enum EventOption
    {
        One = 1,
        Two,
        Three,
        Four
    }
}
