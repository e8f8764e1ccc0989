/*
 * Decaying tribe perk that registers no modifications. Apply does nothing and GetModifications
 * yields an empty sequence. Its data reaches callers only through the IDecayablePerkDefinition
 * members: a starting value, a decay per time unit, and a decay time in ticks.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
    [Serializable]
    public class WastedGift : PerkDefinition, IDecayablePerkDefinition
    {
        /// <summary>
        /// Integer source of StartingValue. The default of 10 is returned as 10f.
        /// </summary>
        [SerializeField] private int tribeDiscontentOffset = 10;
        [SerializeField] private float decayPerTimeUnit = 1.4285715f;
        /// <summary>
        /// Tick count exposed through DecayTimeInTicks. The default is 480.
        /// </summary>
        [SerializeField] private int decayTimeInTicks = 480;
        
        public override PerkType Type => PerkType.WastedGift;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Ends the iterator immediately, so callers enumerating this perk's modifications get
            // an empty sequence rather than null.
            yield break;
        }
        
        /// <summary>
        /// Implicit int-to-float conversion: the serialized 10 is returned as 10f.
        /// </summary>
        public float StartingValue => tribeDiscontentOffset;
        public float DecayPerTimeUnit => decayPerTimeUnit;
        public int DecayTimeInTicks => decayTimeInTicks;
    }
}
