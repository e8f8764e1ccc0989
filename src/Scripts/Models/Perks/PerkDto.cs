/*
 * Holds a serializable snapshot of a perk for saving: id, perk type, activation tick and the five
 * restriction collections, kept in private fields that Unity serializes. Perk.ToDto fills it
 * through the full constructor, and IDto<int> keys it by the integer id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks
{
    [Serializable]
    public class PerkDto : IDto<int>
    {
        /// <summary>
        /// Unity serializes these fields by name, so renaming one changes what stored data maps to
        /// it.
        /// </summary>
        [SerializeField] private int id;
        [SerializeField] private PerkType type;
        [SerializeField] private int activatedAtTick;
        [SerializeField] private int[] agentIdRestrictions;
        [SerializeField] private List<PhilosophyType> philosophicalGroupsRestrictions;
        [SerializeField] private List<BuildingType> assignedBuildingRestrictions;
        [SerializeField] private List<QuadrantId> quadrantIdRestrictions;
        [SerializeField] private List<FactionType> factionRestrictions;

        /// <summary>
        /// Leaves every field at its default, null for the array and lists, until the serializer
        /// fills them.
        /// </summary>
        public PerkDto()
        {

        }

        /// <summary>
        /// Each restriction sequence is copied into a new list, and a null sequence throws. The
        /// agent id array is stored as given, without a copy.
        /// </summary>
        public PerkDto(int id, PerkType type, int activatedAtTick, int[] agentIdRestrictions, IEnumerable<PhilosophyType> philosophicalGroupsRestrictions, IEnumerable<BuildingType> assignedBuildingRestrictions, IEnumerable<QuadrantId> quadrantIdRestrictions, IEnumerable<FactionType> factionRestrictions)
        {
            this.id = id;
            this.type = type;
            this.activatedAtTick = activatedAtTick;
            this.agentIdRestrictions = agentIdRestrictions;
            this.philosophicalGroupsRestrictions = philosophicalGroupsRestrictions.ToList();
            this.assignedBuildingRestrictions = assignedBuildingRestrictions.ToList();
            this.quadrantIdRestrictions = quadrantIdRestrictions.ToList();
            this.factionRestrictions = factionRestrictions.ToList();
        }

        /// <summary>
        /// The getters return the stored array and lists themselves, so a change made through them
        /// alters this DTO.
        /// </summary>
        public int Id => id;
        public PerkType Type => type;
        public int ActivatedAtTick => activatedAtTick;
        public int[] AgentIdRestrictions => agentIdRestrictions;
        public IList<PhilosophyType> PhilosophicalGroupsRestrictions => philosophicalGroupsRestrictions;
        public IList<BuildingType> AssignedBuildingRestrictions => assignedBuildingRestrictions;
        public List<QuadrantId> QuadrantIdRestrictions => quadrantIdRestrictions;
        public List<FactionType> FactionRestrictions => factionRestrictions;
    }
}
