/*
 * Tells whether an event window size can show the agents stage: only FullScreen can, and unknown
 * sizes throw ArgumentOutOfRangeException.
 */
using System;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public static class EventWindowSizeExtensions
    {
        public static bool SupportsAgentsStage(this EventWindowSize size) => size switch
        {
            EventWindowSize.Small => false,
            EventWindowSize.Medium => false,
            EventWindowSize.FullScreen => true,
            _ => throw new ArgumentOutOfRangeException(nameof(size), size, null)
        };
    }
}
