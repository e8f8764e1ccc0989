/*
 * Holds the serialized data that every upgrade node shares: prerequisites, costs, an enabled flag,
 * how many times it can be unlocked, and its tier (Tier1 unless a subclass constructor changes
 * it). Each subclass supplies its own type and category. Apply registers the node's modifier
 * entries, and GetModifications yields the collections those entries go into.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions
{
    [System.Serializable]
    public abstract class BuildingUpgradeDefinition : IBuildingUpgradeDefinition
    {
        [SerializeField]
        protected List<BuildingUpgradeType> requires;

        [SerializeField]
        private ResourcesBalancing costs;

        [SerializeField]
        private bool enabled = true;

        [SerializeField]
        protected int timesUnlockable = 1;

        [SerializeField]
        protected TierId tier = TierId.Tier1;
        public abstract BuildingUpgradeType Type { get; }

        public TierId Tier => tier;

        public abstract BuildingUpgradeCategory Category { get; }

        public IResources Costs => costs;

        public int TimesUnlockable => timesUnlockable;
        /// <summary>
        /// Returns the serialized list itself, not a copy, so a caller that edits it changes this
        /// definition's prerequisites.
        /// </summary>
        public IList<BuildingUpgradeType> Requires => requires;

        public bool IsEnabled => enabled;

        public abstract void Apply(Modifiers modifiers);
        public abstract IEnumerable<IModifications> GetModifications(Modifiers modifiers);
    }
}
