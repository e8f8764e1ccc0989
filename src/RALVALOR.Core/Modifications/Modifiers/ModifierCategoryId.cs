/*
 * Enumerates every category a modifier can target, grouped under comments by game area such as
 * buildings, tasks, rituals, farming, needs, trade, philosophies and mines. No member has an
 * explicit value, so each member's number is its zero-based position in the list. Inserting,
 * removing or reordering a member therefore shifts the number of every member after it, which
 * matters anywhere a category is stored or compared as an integer. Appending at the end keeps
 * existing numbers stable. Some categories come in opposing pairs, such as growth and no growth,
 * or an increase and a decrease chance for the same trait. The enum itself sets no rule for how
 * such pairs combine.
 */
using RALVALOR.Core.Modifications.Modifiers;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public enum ModifierCategoryId
    {
        // Buildings
        Workers,
        SecondaryWorkers,
        AreaRadius,
        LightEmittingCosts,
        /// <summary>
        /// A member distinct from LightEmittingCosts, so a modifier can target the radius-one case
        /// without touching the general one.
        /// </summary>
        LightEmittingCostsRadiusOne,
        LightIntensity,
        LightIntensityInnerRadius,
        LightRadius,
        InnerLightRadius,
        OuterLightRadius,
        LightForcedInactivity,
        TorchLightIntensity,
        TorchLightRadius,

        // Task
        TaskProductionTime,
        TaskProductionOutcome,
        TaskResearchPointsOutcome,
        TaskMovementTime,
        TaskSleepingTime,
        TaskBagCapacity,

        // Explorer Platform Management
        TaskExploreRadius,
        ExplorerPlatformSectorsToExploreOffset,
        ExplorerPlatformExploringDurationMultiplier,

        // Ritual
        RitualSpiritualUpgradesProgress,
        RitualSpiritualNeedSatisfaction,
        RitualUsesAllMedicines, // attribute is one or zero
        RitualConsumptionEffectiveness,

        // Storage
        LocalStorageCapacity, // affects local storages and the camp, not the caravan storages

        // Buildings
        BuildingDisabled,
        /// <summary>
        /// These sit under a second Buildings heading, apart from the building group at the top, so
        /// their numbers follow the storage category rather than the other building members.
        /// </summary>
        BuildingUnlocked,
        BuildingIgnoresActRequirements, // Will ignore building max amounts but also act requirements etc.

        // Farm
        TreeGrowth,
        NoTreeGrowth,
        MushroomGrowth,
        ToadGrowth,
        PoppyGrowth,

        // Spiritual Needs
        InfluencePerResearchPoint,

        // Crops
        GrowthTime,
        NoCropGrowth,

        // Currencies
        ResourceCount, // per quadrant

        // Needs
        NeedIncreaseInterval,
        NeedSatisfactionOffset,
        NeedIsFullySatisfied,
        NeedIsDisabled,
        ApplyInsanePerk,

        // Copper Furnace
        CopperFurnaceWoodRequirement,

        // Trade Route
        TradeNumberOfResourceSlots,
        TradeResourceCapacity,
        TradeNumberOfPassengerSlots,

        // Visibility
        ShowAdditionalGroupJoiningEvents,

        // Undiscovered Tiles
        ForestTileLightLevel,
        RuinTileLightLevel,

        // World
        DailyConsumptionNeuroticismIncreaseChance,
        /// <summary>
        /// With the member on the line above, these ten form one increase chance and one decrease
        /// chance for each of five traits, listed in the same trait order in both halves.
        /// </summary>
        DailyConsumptionConscientiousnessIncreaseChance,
        DailyConsumptionOpennessToExperienceIncreaseChance,
        DailyConsumptionAgreeablenessIncreaseChance,
        DailyConsumptionExtraversionIncreaseChance,
        DailyConsumptionNeuroticismDecreaseChance,
        DailyConsumptionConscientiousnessDecreaseChance,
        DailyConsumptionOpennessToExperienceDecreaseChance,
        DailyConsumptionAgreeablenessDecreaseChance,
        DailyConsumptionExtraversionDecreaseChance,

        // Philosophies
        PhilosophyEffectStrength,
        PhilosophyEffectStrengthPerNegativeTolerance,
        DominantPhilosophyAxisEffectStrength,
        /// <summary>
        /// Dominant and secondary axis strengths are members separate from
        /// PhilosophyEffectStrength, so each can be modified on its own.
        /// </summary>
        SecondaryPhilosophyAxisEffectStrength,
        
        // Wood Burn Chamber
        SpiritualPointsGainedPerWoodBurned,
        
        // Stone Pit
        ExcavationMedicineProduction,
        ExcavationCopperProduction,
        RefundFraction,
        StonePitDailyOreProductionRatePerWorker,
        
        // Hunter Lodge
        ChanceToDisappearAfterAnimalKill,
        
        // Animals
        FoodNeedSatisfactionAfterAnimalKill,
        SpiritualNeedSatisfactionAfterAnimalKill,
        
        // Nurse Tent
        TentFearGainPerHour,
        
        // Gravel Press
        FearReductionPerFoodProduced,

        // Ore Mine
        CopperOreMineStonePerCopperOre
    }
}
