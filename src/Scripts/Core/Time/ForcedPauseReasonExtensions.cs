/*
 * Maps a ForcedPauseReason to the FabricCurrentViewValue for the same view, returning a nullable
 * result so callers can tell when a reason has no matching value.
 */
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Time
{
    public static class ForcedPauseReasonExtensions
    {
        /// <summary>
        /// Several reasons share one value, so the mapping cannot be reversed: both agent reasons
        /// give Agents, and all three event window sizes give EventFullScreen.
        /// </summary>
        public static FabricCurrentViewValue? ToFabricSwitchValue(this ForcedPauseReason reason)
        {
            switch (reason)
            {
                case ForcedPauseReason.StrategyView:
                    return FabricCurrentViewValue.StrategyView;
                case ForcedPauseReason.AgentsWindow:
                    return FabricCurrentViewValue.Agents;
                case ForcedPauseReason.SelectedAgentExpanded:
                    return FabricCurrentViewValue.Agents;
                case ForcedPauseReason.BuildingUpgrades:
                    return FabricCurrentViewValue.BuildingUpgrades;
                case ForcedPauseReason.CohesionWindow:
                    return FabricCurrentViewValue.Cohesion;
                case ForcedPauseReason.CurrentAct:
                    return FabricCurrentViewValue.CurrentAct;
                case ForcedPauseReason.EventWindowFullScreen:
                    return FabricCurrentViewValue.EventFullScreen;
                // Medium and small event windows report the same value as full screen, so a
                // listener cannot tell the three sizes apart.
                case ForcedPauseReason.EventWindowMedium:
                    return FabricCurrentViewValue.EventFullScreen;
                case ForcedPauseReason.EventWindowSmall:
                    return FabricCurrentViewValue.EventFullScreen;
                case ForcedPauseReason.JourneyWindow:
                    return FabricCurrentViewValue.Journey;
                case ForcedPauseReason.Philosophies:
                    return FabricCurrentViewValue.Philosophies;
                case ForcedPauseReason.SpiritualUpgrades:
                    return FabricCurrentViewValue.SpiritualUpgrades;
                case ForcedPauseReason.LoadingScreen:
                    return FabricCurrentViewValue.LoadingScreen;
                
                // Any reason not listed above yields null, so callers must handle a missing value.
                default:
                    return null;
            }
        }
    }
}
