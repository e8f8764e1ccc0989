/*
 * Holds opinion modifiers for all groups together and for each of six factions, one object each.
 * GetModifiersForFaction resolves a FactionType to its object. The named properties give the same
 * objects directly. Each faction object is built with its own FactionType, so its modifications
 * are kept per faction.
 */
using System;
using RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Opinions
{
    [Serializable]
    public class AgentOpinionsModifiers
    {
        /// <summary>
        /// Returns the same instance that the matching property exposes. An unlisted FactionType
        /// throws ArgumentOutOfRangeException, and AllGroups cannot be reached through this method.
        /// </summary>
        public FactionOpinionsModifiers GetModifiersForFaction(FactionType factionType) => factionType switch
        {
            FactionType.Control => controlFaction,
            FactionType.Freedom => freedomFaction,
            FactionType.Improvement => improvementFaction,
            FactionType.Protection => protectionFaction,
            FactionType.YellowFaith => yellowFaithFaction,
            FactionType.GreenFaith => greenFaithFaction,
            _ => throw new ArgumentOutOfRangeException(nameof(factionType), factionType, null)
        };

        /// <summary>
        /// Used for the opinion offset that applies to all groups, kept apart from the per-faction
        /// objects.
        /// </summary>
        [SerializeField]
        private AllGroupsOpinionsModifiers allGroups = new AllGroupsOpinionsModifiers();

        /// <summary>
        /// The Header attributes only group the fields in the Unity inspector. They have no effect
        /// at runtime.
        /// </summary>
        [Header("Philosophical factions")]
        [SerializeField]
        private FactionOpinionsModifiers controlFaction = new FactionOpinionsModifiers(FactionType.Control);

        [SerializeField]
        private FactionOpinionsModifiers freedomFaction = new FactionOpinionsModifiers(FactionType.Freedom);

        [SerializeField]
        private FactionOpinionsModifiers improvementFaction = new FactionOpinionsModifiers(FactionType.Improvement);

        [SerializeField]
        private FactionOpinionsModifiers protectionFaction = new FactionOpinionsModifiers(FactionType.Protection);

        [Header("Spiritual factions")]
        [SerializeField]
        private FactionOpinionsModifiers yellowFaithFaction = new FactionOpinionsModifiers(FactionType.YellowFaith);

        [SerializeField]
        private FactionOpinionsModifiers greenFaithFaction = new FactionOpinionsModifiers(FactionType.GreenFaith);

        public AllGroupsOpinionsModifiers AllGroups => allGroups;
        public FactionOpinionsModifiers ControlFaction => controlFaction;
        public FactionOpinionsModifiers FreedomFaction => freedomFaction;
        public FactionOpinionsModifiers ImprovementFaction => improvementFaction;
        public FactionOpinionsModifiers ProtectionFaction => protectionFaction;
        public FactionOpinionsModifiers YellowFaithFaction => yellowFaithFaction;
        public FactionOpinionsModifiers GreenFaithFaction => greenFaithFaction;
    }
}
