/*
 * Locust disaster perk: adds a flat discontent offset, enables no-growth modifications for forest
 * growing resources and for crop field growth, and enables the locust graphics profile. All of
 * these are keyed by the one PerkId and applied without the restriction arrays. GetModifications
 * reports the same four collections in Apply's order.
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
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Disasters
{
    [Serializable]
    public class LocustDisasterPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.LocustDisaster;
        
        /// <summary>
        /// The default of 20 is twice the offset of LocustDisasterWavePerk.
        /// </summary>
        [Header("Discontent")]
        
        [SerializeField]
        private int discontentOffset = 20;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Agent.Discontent.Modifications.Add(perkId, () => discontentOffset);

            // Only TileType.Forest is stopped from growing here; GetModifications repeats the
            // GetFor(TileType.Forest) lookup instead of keeping the result, so it reports whatever
            // collection that lookup returns.
            modifiers.GrowingResources.GetFor(TileType.Forest).NoGrowthModifications.Enable(perkId);
            modifiers.Buildings.CropField.Growth.NoGrowthModifications.Enable(perkId);
            
            modifiers.GraphicsProfiles.LocustModifications.Enable(perkId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.GrowingResources.GetFor(TileType.Forest).NoGrowthModifications;
            yield return modifiers.Buildings.CropField.Growth.NoGrowthModifications;
            yield return modifiers.GraphicsProfiles.LocustModifications;
        }
    }
}
