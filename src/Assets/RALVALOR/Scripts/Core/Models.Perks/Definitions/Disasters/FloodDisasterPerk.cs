/*
 * Flood disaster perk: for each water level it registers a discontent offset and a building
 * production-time offset. It also shrinks the radius of light-emitting buildings, forces those
 * buildings inactive at Medium and High water, and enables the flood graphics profile. Every entry
 * is keyed by the PerkId passed to Apply. None of the restriction arrays, nor ticksActive, are
 * forwarded, so no effect is narrowed by agent, philosophy, building, quadrant or faction.
 * GetModifications lists the five collections Apply writes to, with the graphics profile last
 * rather than in Apply's order.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Water;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Disasters
{
    [Serializable]
    public class FloodDisasterPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.FloodDisaster;
        
        /// <summary>
        /// Discontent offsets rise with water level: -5 at None, 5 at Low, 10 at Medium and 15 at
        /// High, so dry conditions lower discontent and each higher level adds 5 more.
        /// </summary>
        [Header("Discontent")]
        
        [SerializeField]
        private int noneWaterLevelDiscontentOffset = -5;
        
        [SerializeField]
        private int lowWaterLevelDiscontentOffset = 5;
        
        [SerializeField]
        private int mediumWaterLevelDiscontentOffset = 10;
        
        [SerializeField]
        private int highWaterLevelDiscontentOffset = 15;
        
        /// <summary>
        /// Registered for all light-emitting buildings without reference to any water level.
        /// </summary>
        [SerializeField]
        private int lightBuildingsRadiusOffset = -2;
        
        /// <summary>
        /// Production time offsets grow more negative with water level, from -0.1 at None to -0.4
        /// at High in steps of 0.1.
        /// </summary>
        [Header("Building Production Time")]
        
        [SerializeField]
        private float noneWaterLevelBuildingProductionTimeOffset = -.1f;
        
        [SerializeField]
        private float lowWaterLevelBuildingProductionTimeOffset = -.2f;
        
        [SerializeField]
        private float mediumWaterLevelBuildingProductionTimeOffset = -.3f;
        
        [SerializeField]
        private float highWaterLevelBuildingProductionTimeOffset = -.4f;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Four entries share one perkId and differ only in the WaterLevel each is tied to, so
            // covering a new level needs its own call here and in the production-time block.
            modifiers.Agent.Discontent.Modifications.AddWaterLevel(perkId, () => noneWaterLevelDiscontentOffset, WaterLevel.None);
            modifiers.Agent.Discontent.Modifications.AddWaterLevel(perkId, () => lowWaterLevelDiscontentOffset, WaterLevel.Low);
            modifiers.Agent.Discontent.Modifications.AddWaterLevel(perkId, () => mediumWaterLevelDiscontentOffset, WaterLevel.Medium);
            modifiers.Agent.Discontent.Modifications.AddWaterLevel(perkId, () => highWaterLevelDiscontentOffset, WaterLevel.High);

            modifiers.Buildings.AllBuildings.LightEmitting.RadiusOffsetModifications.Add(perkId, () => lightBuildingsRadiusOffset);
            
            // Only Medium and High are listed; None and Low are not enabled for forced inactivity
            // by this perk.
            modifiers.Buildings.AllBuildings.LightEmitting.ForcedInactivityModifications.EnabledWaterLevels(perkId, WaterLevel.Medium, WaterLevel.High);

            modifiers.GraphicsProfiles.FloodModifications.Enable(perkId);
            
            // Same per-level pattern as discontent, written to the production-time collection of
            // all buildings.
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.AddWaterLevel(perkId, () => noneWaterLevelBuildingProductionTimeOffset, WaterLevel.None);
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.AddWaterLevel(perkId, () => lowWaterLevelBuildingProductionTimeOffset, WaterLevel.Low);
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.AddWaterLevel(perkId, () => mediumWaterLevelBuildingProductionTimeOffset, WaterLevel.Medium);
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.AddWaterLevel(perkId, () => highWaterLevelBuildingProductionTimeOffset, WaterLevel.High);
        }
        
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Buildings.AllBuildings.LightEmitting.RadiusOffsetModifications;
            yield return modifiers.Buildings.AllBuildings.LightEmitting.ForcedInactivityModifications;
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
            yield return modifiers.GraphicsProfiles.FloodModifications;
        }
    }
}
