/*
 * Extension helpers on BackgroundId that produce a style class name, pick the agents stage prefab,
 * report whether agents are shown, and map event backgrounds to a journey theme. The prefab lookup
 * and the support check list the same eleven ids, so an id added to one switch has to be added to
 * the other to keep them in line.
 */
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Backgrounds
{
  public static class EventBackgroundIdExtensions
  {
    /// <summary>
    /// The name combines the enum's numeric value with its kebab-case name, so renumbering or
    /// renaming an id changes the class name that styles refer to.
    /// </summary>
    public static string ToBackgroundStyleClassName(this BackgroundId id)
    {
      return $"background-{(int)id}-{id.ToKebabCase(true)}";
    }

    /// <summary>
    ///   Returns the associated agents stage prefab,
    ///   if the event requires agents to be visible.
    /// </summary>
    public static GameObject? GetAgentsStagePrefab(
      this BackgroundId backgroundId,
      AgentsStagePrefabVariants variants)
    {
      // Any id not listed returns null, meaning no agents stage is shown for that background.
      return backgroundId switch
      {
          BackgroundId.JourneyLoadout =>
            variants.JourneyLoadout,
          BackgroundId.JourneyEventPrimordialForest =>
            variants.JourneyEventPrimordialForest,
          BackgroundId.JourneyEventPrimordialSpookyTree =>
            variants.JourneyEventPrimordialSpookyTree,
          BackgroundId.JourneyEventPrimordialStandingStones =>
            variants.JourneyEventPrimordialStandingStones,
          BackgroundId.JourneyEventPrimordialGloomyMeadow =>
            variants.JourneyEventPrimordialGloomyMeadow,
          BackgroundId.JourneyEventWaterSunset =>
            variants.JourneyEventWaterSunset,
          BackgroundId.JourneyEventWetlandsSunset =>
            variants.JourneyEventWetlandsSunset,
          BackgroundId.JourneyEventMountainSide =>
            variants.JourneyEventMountainSide,
          BackgroundId.JourneyStarted =>
            variants.JourneyStarted,
          BackgroundId.JourneyReachedHome =>
            variants.JourneyReachedHome,
          BackgroundId.JourneyAllDied =>
            variants.JourneyAllDied,
          _ => null
        };
    }

    /// <summary>
    ///   Returns whether the event requires agents to be visible.
    /// </summary>
    public static bool SupportsAgentStage(this BackgroundId backgroundId)
    {
      // True exactly for the ids that GetAgentsStagePrefab maps to a prefab; all other ids give
      // false.
      return backgroundId switch
      {
          BackgroundId.JourneyLoadout => true,
          BackgroundId.JourneyEventPrimordialForest => true,
          BackgroundId.JourneyEventPrimordialSpookyTree => true,
          BackgroundId.JourneyEventPrimordialStandingStones => true,
          BackgroundId.JourneyEventPrimordialGloomyMeadow => true,
          BackgroundId.JourneyEventWaterSunset => true,
          BackgroundId.JourneyEventWetlandsSunset => true,
          BackgroundId.JourneyEventMountainSide => true,
          BackgroundId.JourneyStarted => true,
          BackgroundId.JourneyReachedHome => true,
          BackgroundId.JourneyAllDied => true,
          _ => false
        };
    }

    public static JourneyBackgroundTheme? ToJourneyTheme(
      this BackgroundId backgroundId)
    {
      // Only six event backgrounds have a theme. Loadout, Started, ReachedHome, AllDied and
      // GloomyMeadow give null. SpookyTree and WetlandsSunset both map to Wetlands, and no id here
      // gives Fields or Ruins.
      return backgroundId switch
      {
          BackgroundId.JourneyEventPrimordialForest =>
            JourneyBackgroundTheme.Forest,
          BackgroundId.JourneyEventPrimordialSpookyTree =>
            JourneyBackgroundTheme.Wetlands,
          BackgroundId.JourneyEventPrimordialStandingStones =>
            JourneyBackgroundTheme.Campfire,
          BackgroundId.JourneyEventWaterSunset =>
            JourneyBackgroundTheme.Waterside,
          BackgroundId.JourneyEventWetlandsSunset =>
            JourneyBackgroundTheme.Wetlands,
          BackgroundId.JourneyEventMountainSide =>
            JourneyBackgroundTheme.Mountainside,
          _ => null
        };
    }
  }
}
