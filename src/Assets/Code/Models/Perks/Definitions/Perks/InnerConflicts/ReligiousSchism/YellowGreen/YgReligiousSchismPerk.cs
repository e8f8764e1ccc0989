/*
 * Defines the yellow-green religious schism perk, which registers six effects under its perk id.
 * The production time and spiritual-need interval values are scoped by all five restriction
 * arrays. The tolerance and stability change-cost multipliers get only a value delegate. Two
 * ritual attendance modifications are switched on per faction: green medicine rituals for
 * GreenFaith and yellow medicine rituals for YellowFaith. GetModifications yields the same six
 * collections in the order Apply touches them.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.InnerConflicts.ReligiousSchism.YellowGreen
{
    [Serializable]
    public class YgReligiousSchismPerk : PerkDefinition
    {
        /// <summary>
        /// Because 20f is a float, 20f / 100 uses float division rather than integer division and
        /// gives a default of 0.2.
        /// </summary>
        [SerializeField]
        private float productionTimeIncrease = 20f / 100;

        /// <summary>
        /// The default is negative (-0.5), so this perk contributes a value below zero to the
        /// spiritual-need interval collection.
        /// </summary>
        [SerializeField]
        private float spiritualNeedIncreaseIntervalIncrease = -.5f;

        [SerializeField]
        private float toleranceChangeCostsIncrease = 1f;

        [SerializeField]
        private float stabilityChangeCostsIncrease = 1f;

        public override PerkType Type => PerkType.YgReligiousSchism;

        public override void Apply(
            PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Buildings.AllBuildings.ProductionTimeModifications.Add(
                perkId,
                () => this.productionTimeIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications.Add(
                perkId,
                () => this.spiritualNeedIncreaseIntervalIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            // These two Add calls receive no restriction arrays, so the cost changes are not
            // limited by the scope arguments that this Apply receives.
            modifiers.Tolerance.ChangeCostsMultiplierModifications.Add(
                perkId,
                () => this.toleranceChangeCostsIncrease);

            modifiers.Stability.ChangeCostsMultiplierModifications.Add(
                perkId,
                () => this.stabilityChangeCostsIncrease);

            // EnableFaction takes a faction instead of a value delegate; the green and yellow
            // pairings must match, and each of these collections is also yielded by
            // GetModifications.
            modifiers.Agent.Ritual.OnlyAttendGreenMedicineRitualModifications.EnableFaction(
                perkId,
                FactionType.GreenFaith);

            modifiers.Agent.Ritual.OnlyAttendYellowMedicineRitualModifications.EnableFaction(
                perkId,
                FactionType.YellowFaith);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.AllBuildings.ProductionTimeModifications;
            yield return modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications;
            yield return modifiers.Tolerance.ChangeCostsMultiplierModifications;
            yield return modifiers.Stability.ChangeCostsMultiplierModifications;
            yield return modifiers.Agent.Ritual.OnlyAttendGreenMedicineRitualModifications;
            yield return modifiers.Agent.Ritual.OnlyAttendYellowMedicineRitualModifications;
        }
    }
}
