/*
 * Wave variant of the locust disaster: it only adds a flat discontent offset under the PerkId. It
 * has none of the growth stops or graphics profile that LocustDisasterPerk enables, and it
 * forwards no restriction arrays.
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
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Disasters
{
    [Serializable]
    public class LocustDisasterWavePerk : PerkDefinition
    {
        public override PerkType Type => PerkType.LocustDisasterWave;
        
        /// <summary>
        /// The default of 10 is half of LocustDisasterPerk's offset; the lambda reads the
        /// serialized field whenever the entry is evaluated.
        /// </summary>
        [Header("Discontent")]
        
        [SerializeField]
        private int discontentOffset = 10;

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
        }

        /// <summary>
        /// Reports only the discontent collection, the single one Apply touches.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
