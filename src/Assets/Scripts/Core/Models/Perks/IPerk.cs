using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Perks
{
    public delegate void PerkChangedHandler(IPerk perk);

    public interface IPerk : IModifiable
    {
        event PerkChangedHandler OnChanged;
        IPerkDefinition Definition { get; }
        Optional<int> ActiveTimeLeft { get; }

        /// <summary>
        /// All agent ids in this list are affected by this perk.
        /// An empty list means the perk is unrestricted and affects everyone (global perk).
        /// </summary>
        ISet<int> AgentIdRestrictions { get; }
        ISet<PhilosophyType> PhilosophicalGroupRestrictions { get; }
        ISet<BuildingType> AssignedBuildingRestrictions { get; }

        int Id { get; }
    }
}
