/*
 * Maps each journey background theme to the audio event played for its journey notification. All
 * seven named themes are covered, and any other value throws.
 */
using System;
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Backgrounds
{
  public static class JourneyBackgroundThemeExtensions
  {
    public static FabricEventName ToFabricEventName(this JourneyBackgroundTheme theme)
    {
      // A value that is not one of the seven themes, such as a cast integer, throws
      // ArgumentOutOfRangeException. A null result from ToJourneyTheme has to be handled before
      // calling this.
      return theme switch
      {
          JourneyBackgroundTheme.Campfire =>
            FabricEventName.UI_Notifications_Journeys_Events_Campfire,
          JourneyBackgroundTheme.Fields =>
            FabricEventName.UI_Notifications_Journeys_Events_Fields,
          JourneyBackgroundTheme.Forest =>
            FabricEventName.UI_Notifications_Journeys_Events_Forest,
          JourneyBackgroundTheme.Mountainside =>
            FabricEventName.UI_Notifications_Journeys_Events_Mountainside,
          JourneyBackgroundTheme.Ruins =>
            FabricEventName.UI_Notifications_Journeys_Events_Ruins,
          JourneyBackgroundTheme.Waterside =>
            FabricEventName.UI_Notifications_Journeys_Events_Waterside,
          JourneyBackgroundTheme.Wetlands =>
            FabricEventName.UI_Notifications_Journeys_Events_Wetlands,
          _ => throw new ArgumentOutOfRangeException()
        };
    }
  }
}
