/*
 * Holds one serialized instance of every notification definition, grouped into per-category
 * container classes so each category is configured as its own nested group. Instances flattens
 * those containers into one list in a fixed order and drops any definition whose IsEnabled is
 * false. It exposes the results through the INotificationDefinition interface. The list holds
 * references to the same configured objects kept in the category fields, so their settings, such
 * as ticks and thresholds, carry through.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Disasters;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.InnerConflicts;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Monument;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.NightHorn;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Outpost;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.SpiritualUpgrades;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe;
using RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tutorial;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    /// <summary>
    /// The category objects are plain serializable classes, so Unity stores them inline as nested
    /// fields of whatever object holds this container.
    /// </summary>
    [System.Serializable]

    public class NotificationDefinitions
    {
        /// <summary>
        /// Each category field is created with new(), so a freshly constructed holder never has a
        /// null category. Instances depends on that, since it reads members from every category
        /// without checks.
        /// </summary>
        [SerializeField] Tribe tribe = new();
        [SerializeField] Tutorial tutorial = new();
        [SerializeField] NightHorn nightHorn = new();
        [SerializeField] SpiritualUpgrades spiritualUpgrades = new();
        [SerializeField] Disasters disasters = new();
        [SerializeField] Outposts outposts = new();
        [SerializeField] InnerConflicts innerConflicts = new();
        [SerializeField] Monument monument = new();

        /// <summary>
        /// A new array and list are built on every access. Callers can change the returned list
        /// without affecting this holder, and a change to a definition's IsEnabled shows on the
        /// next read. The array order sets the list order. A definition added to a category class
        /// stays out of this list until it is also written into the array. For example, with only
        /// warningRiot disabled, the list holds the other 33 of the 34 entries in their listed
        /// order.
        /// </summary>
        public IList<INotificationDefinition> Instances =>
            new NotificationDefinition[]
                {
                    tribe.agentDisappeared,
                    tribe.agentDiscontentDisappeared,
                    tribe.agentLostOnJourney,
                    tribe.agentInTheDark,
                    tribe.agentInShockNotification,
                    tribe.shadowDeath,
                    tribe.durationPanic,
                    tribe.durationRiot,
                    tribe.warningPanic,
                    tribe.warningRiot,
                    tribe.waterDeath,
                    tribe.centerSectorExploration,
                    tribe.resourceClusterDiscoveredInCenter,
                    tribe.starvationDisappearance,
                    tribe.killedByAnimalDisappearance,
                    tribe.diedOfSickness,
                    tutorial.buildLumberCamps,
                    tutorial.buildHuntersHall,
                    tutorial.buildTents,
                    tutorial.fireIsOut,
                    tutorial.lowWood,
                    tutorial.buildMoreTents,
                    nightHorn.soundNightHorn,
                    nightHorn.nightHornNoLongerActive,
                    spiritualUpgrades.spiritualUpgradeAvailable,
                    disasters.prepareForEclipse,
                    disasters.floodStage2,
                    disasters.floodStage3,
                    disasters.floodStage4,
                    disasters.floodStage5,
                    disasters.floodStage6,
                    outposts.caravanArrivedAtOutpost,
                    innerConflicts.religiousSchism,
                    monument.agentSacrificedInMonument
                }
                .Where(d => d.IsEnabled)
                .Cast<INotificationDefinition>()
                .ToList();

            /// <summary>
            /// Holds the tribe-category definitions, which make up the first 16 entries of
            /// Instances. Each new() gives a definition its code defaults, such as the 75
            /// thresholds of the warning definitions, until serialized data replaces them.
            /// </summary>
            [System.Serializable]
            public class Tribe
            {
                [SerializeField] public AgentDisappearedNotification agentDisappeared = new();
                [SerializeField] public AgentDiscontentDisappearedNotification agentDiscontentDisappeared = new();
                [SerializeField] public AgentLostOnJourneyNotification agentLostOnJourney = new();
                [SerializeField] public AgentInTheDarkNotification agentInTheDark = new();
                [SerializeField] public AgentInShockNotification agentInShockNotification = new();
                [SerializeField] public ShadowDeathNotification shadowDeath = new();
                [SerializeField] public DurationPanicNotification durationPanic = new();
                [SerializeField] public DurationRiotNotification durationRiot = new();
                [SerializeField] public WarningPanicNotification warningPanic = new();
                [SerializeField] public WarningRiotNotification warningRiot = new();
                [SerializeField] public WaterDeathNotification waterDeath = new();
                [SerializeField] public CenterSectorExplorationNotification centerSectorExploration = new();
                [SerializeField] public ResourceClusterDiscoveredInCenterNotification resourceClusterDiscoveredInCenter = new();
                [SerializeField] public StarvationDisappearanceNotification starvationDisappearance = new();
                [SerializeField] public KilledByAnimalDisappearanceNotification killedByAnimalDisappearance = new();
                [SerializeField] public DiedOfSicknessNotification diedOfSickness = new();
            }

            /// <summary>
            /// Holds the tutorial definitions. The tick and tent-target fields of the shown
            /// tutorial definitions have no initializer, so they depend on serialized data to hold
            /// anything but 0.
            /// </summary>
            [System.Serializable]
            public class Tutorial
            {
                [SerializeField] public BuildLumberCampsNotification buildLumberCamps = new();
                [SerializeField] public BuildHuntersHallNotification buildHuntersHall = new();
                [SerializeField] public BuildTentsNotification buildTents = new();
                [SerializeField] public FireIsOutNotification fireIsOut = new();
                [SerializeField] public LowWood lowWood = new();
                [SerializeField] public BuildMoreTents buildMoreTents = new();
            }

            /// <summary>
            /// Groups the two night horn definitions, listed in Instances in the same order as
            /// declared here.
            /// </summary>
            [System.Serializable]
            public class NightHorn
            {
                [SerializeField] public SoundNightHornNotification soundNightHorn = new();
                [SerializeField] public NightHornNoLongerActiveNotification nightHornNoLongerActive = new();
            }

            /// <summary>
            /// A single-field category. Adding another definition here also needs a matching entry
            /// in Instances.
            /// </summary>
            [System.Serializable]
            public class SpiritualUpgrades
            {
                [SerializeField] public SpiritualUpgradeAvailableNotification spiritualUpgradeAvailable = new();
            }

            /// <summary>
            /// The five flood stage fields appear in Instances in stage order, 2 through 6, after
            /// the eclipse definition.
            /// </summary>
            [System.Serializable]
            public class Disasters
            {
                [SerializeField] public PrepareForEclipseNotification prepareForEclipse = new();
                [SerializeField] public FloodStage2Notification floodStage2 = new();
                [SerializeField] public FloodStage3Notification floodStage3 = new();
                [SerializeField] public FloodStage4Notification floodStage4 = new();
                [SerializeField] public FloodStage5Notification floodStage5 = new();
                [SerializeField] public FloodStage6Notification floodStage6 = new();
            }

            /// <summary>
            /// The category field in the holder is named outposts and uses this class, though the
            /// imported namespace is Outpost.
            /// </summary>
            [System.Serializable]
            public class Outposts
            {
                [SerializeField] public CaravanArrivedAtOutpostNotification caravanArrivedAtOutpost = new();
            }

            /// <summary>
            /// A single-field category whose only definition is read by Instances as
            /// innerConflicts.religiousSchism.
            /// </summary>
            [System.Serializable]
            public class InnerConflicts
            {
                [SerializeField] public ReligiousSchismConflictNotification religiousSchism = new();
            }

            /// <summary>
            /// Holds the last definition in the Instances order.
            /// </summary>
            [System.Serializable]
            public class Monument
            {
                [SerializeField] public AgentSacrificedInMonumentNotification agentSacrificedInMonument = new();
            }

        
    }
}
