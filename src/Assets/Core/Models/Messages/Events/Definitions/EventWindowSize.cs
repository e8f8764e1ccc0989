/*
 * Window sizes an event can request, ranging from small to full screen.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public enum EventWindowSize
    {
        Small,
        Medium,
        FullScreen
    }
}
