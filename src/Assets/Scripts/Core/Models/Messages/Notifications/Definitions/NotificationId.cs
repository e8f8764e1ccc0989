/*
 * Gives each notification kind a fixed number, mostly grouped by topic into blocks of hundreds:
 * general from 1, auras from 101, horn at 201, despair deaths at 300, and so on up to the monument
 * at 1200.
 */
namespace RALVALOR.Core.Models.Messages.Notifications.Definitions
{
    public enum NotificationId
    {
        // General
        BuildLumberCamps = 1,
        BuildHuntersHalls = 2,
        BuildTents = 3,
        FireIsOut = 4,
        LowWood = 5,
        BuildMoreTents = 6,

        // Auras
        AgentDisappeared = 101,
        /// <summary>
        /// Values are explicit, so source order does not decide them: AgentDiscontentDisappeared is
        /// 104 yet is listed before AgentInTheDark at 102.
        /// </summary>
        AgentDiscontentDisappeared = 104,
        AgentLostOnJourney = 105,

        AgentInTheDark = 102,
        AgentInShock = 103,

        // Resources
        ResourceClusterDiscoveredInCenter = 106,

        // Horn
        SoundNightHorn = 201,
        NightHornNoLongerActive = 202,

        // Despair Deaths
        ShadowDeath = 300,
        WaterDeath = 301,

        // Perk
        SpiritualUpgradeAvailable = 400,

        // Disasters
        PrepareForEclipse = 500,
        /// <summary>
        /// Flood stages start at 502, so the last digit matches the stage number; FloodStage4, for
        /// example, is 504.
        /// </summary>
        FloodStage2 = 502,
        FloodStage3 = 503,
        FloodStage4 = 504,
        FloodStage5 = 505,
        FloodStage6 = 506,

        // Mass Hysteria
        DurationPanic = 600,
        DurationRiot = 601,
        WarningPanic = 602,
        WarningRiot = 603,

        // Development
        CaravanArrivedAtOutpost = 700,

        // Schism
        ReligiousSchism = 800,

        // Journey Events
        CenterSectorExploration = 900,

        // Death Details
        StarvationDisappearance = 1000,
        DiedOfSicknessDisappearance = 1001,
        KilledByAnimalDisappearance = 1100,

        // Monument
        AgentSacrificedInMonument = 1200,
    }
}
