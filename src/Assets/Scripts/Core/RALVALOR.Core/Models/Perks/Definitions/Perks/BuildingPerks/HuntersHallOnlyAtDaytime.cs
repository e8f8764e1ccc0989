using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Balancing = RALVALOR.Core.Balancings;
using Modifications = RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using FactionModels = RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    /// <summary>
    /// Agents in Hunters Halls can only work during daytime, changes the hunting score penalty at night
    /// </summary>
    [Serializable]
    public class HuntersHallOnlyAtDaytime : PerkDefinition
    {
        [SerializeField]
        private int huntingTaskScoreNightDecrease = 60;

        public override PerkType Type => PerkType.HuntersHallOnlyAtDaytime; //the type is displayed in the perk tree. This "links" this class to the right entry in the perk tree

        public float StartingValue => huntingTaskScoreNightDecrease;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield break;
        }
    }
}
