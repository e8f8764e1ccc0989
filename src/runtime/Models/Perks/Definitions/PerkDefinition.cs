/*
 * Abstract base for perk definitions. Subclasses supply the perk type, how the perk is applied
 * under agent, philosophy, building, quadrant and faction restrictions, and which modification
 * sets it writes into. Removal is shared: it removes the perk id from each of those sets.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using static RALVALOR.Core.Util.LinqExtensions;

namespace RALVALOR.Core.Models.Perks.Definitions
{
    [Serializable]
    public abstract class PerkDefinition : IPerkDefinition
    {
        public abstract PerkType Type { get; }

        /// <summary>
        /// ticksActive is a delegate, so it can be invoked whenever the active duration is needed
        /// instead of being fixed when Apply is called.
        /// </summary>
        public abstract void Apply(
            PerkId perkId, 
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions
        );

        public abstract IEnumerable<IModifications> GetModifications(Modifiers modifiers);

        /// <summary>
        /// This only undoes the perk if GetModifications returns every set that Apply wrote into
        /// for this perk id.
        /// </summary>
        public void Remove(PerkId perkId, Modifiers modifiers)
        {
            GetModifications(modifiers)
                .ForEach(m => m.Remove(perkId));
        }

        /// <summary>
        /// Decayable and timeable definitions count as changing each tick by default.
        /// </summary>
        public virtual bool ChangesEachTick => this is IDecayablePerkDefinition or ITimeablePerkDefinition;
    }
}
