/*
 * The attribute kinds a tribe can be influenced on, and the contract for an integer value that
 * changes one step at a time at a cost, with its modification lists and a change event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Tribe
{
    /// <summary>
    /// Members take implicit values from 0 (Discontent) to 57
    /// (AgentsImmigratedInOutpostsPerFiveDays). Inserting a member mid-list shifts every later
    /// number, so any numeric value kept elsewhere would then map to a different attribute.
    /// </summary>
    public enum TribeAttributeType
    {
        Discontent,
        Fear,
        /// <summary>
        /// Tolerance and Stability each have a group of four members (value, change costs, cannot
        /// become negative, change-costs agent loss), matching the four modification lists on
        /// IInfluenceableValue.
        /// </summary>
        Tolerance,
        ToleranceChangeCosts,
        ToleranceCannotBecomeNegative,
        ToleranceChangeCostsAgentLoss,
        PanicSetsBaseToleranceToZero,
        PanicSetsBaseStabilityToZero,
        Stability,
        StabilityChangeCosts,
        StabilityCannotBecomeNegative,
        StabilityChangeCostsAgentLoss,
        InfluenceGain,
        Growth,
        GrowthOffsetPerFireRadiusAboveOne,
        /// <summary>
        /// Panic and Riot each have a threshold and positive and negative change multipliers,
        /// matching the threshold and change modification lists on ITribePanic and ITribeRiot.
        /// </summary>
        Panic,
        PanicThreshold,
        PanicAppliesEffectsOnEnd,
        PanicPositiveChangeMultiplier,
        PanicNegativeChangeMultiplier,
        Riot,
        RiotThreshold,
        RiotPositiveChangeMultiplier,
        RiotNegativeChangeMultiplier,
        UnlimitedTribeCapacity,
        BuildingUpgradesCosts,
        BuildingUpgradesResearchPointsCost,
        BuildingUpgradesCopperCost,
        BuildingCosts,
        BuildingUpgradesCostsReductionPerUnlockedCategory,
        BuildingUpgradesCostsReductionPerUnlockedTier,
        SpiritualUpgradesIncrementProgress,
        YellowSpiritualUpgradeTreeProgressCost,
        YellowSpiritualUpgradeTreeRelicCost,
        RedSpiritualUpgradeTreeProgressCost,
        RedSpiritualUpgradeTreeRelicCost,
        GreenSpiritualUpgradeTreeProgressCost,
        GreenSpiritualUpgradeTreeRelicCost,
        ShadowDeath,
        ShadowDeathProbabilityMultiplierPerTribeFearOverTwentyFive,
        WaterDeath,
        Sunlight,
        RetreatToLight,
        StayOutOfWater,
        JourneyTravelTime,
        JourneyAreaExploration,
        JourneyShowSpecialRelicEvents,
        ResearchPointGainPerSectorExploredInJourney,
        Population,
        QuadrantPopulation,
        MedicineConsumption,
        Cohesion,
        CohesionThreshold,
        CohesionOutpostThresholdImpact,
        ConflictProgress,
        QuadrantUnlockCost,
        AdjacentQuadrantSectorsRevealedOnOutpostSetup,
        AgentsImmigratedInOutpostsPerFiveDays
    }

    public delegate void InfluenceableValueHandler();
    
    /// <summary>
    /// The value changes one step at a time through Increment and Decrement, guarded by
    /// CanBeIncremented and CanBeDecremented, or directly through Set. It also exposes a change
    /// cost, an agent-loss count and a cannot-become-negative flag.
    /// </summary>
    public interface IInfluenceableValue
    {
        void Increment();
        void Decrement();
        void Set(int value);
        int Value { get; }
        int BaseValue { get; }
        /// <summary>
        /// ChangeCosts is a float, while ChangeBaseCosts is an int.
        /// </summary>
        float ChangeCosts { get; }
        int AgentLossCount { get; }
        bool CanBeIncremented { get; }
        bool CanBeDecremented { get; }
        bool CannotBecomeNegative { get; }
        /// <summary>
        /// One list for each of the four aspects: the value, change costs, cannot become negative,
        /// and change-costs agent loss.
        /// </summary>
        IEnumerable<Modification> ValueModifications { get; }
        IEnumerable<Modification> ChangeCostsModifications { get; }
        IEnumerable<Modification> CannotBecomeNegativeModifications { get; }
        IEnumerable<Modification> ChangeCostsAgentLossModifications { get; }
        int ChangeBaseCosts { get; }
        event InfluenceableValueHandler OnChanged;
    }
}
