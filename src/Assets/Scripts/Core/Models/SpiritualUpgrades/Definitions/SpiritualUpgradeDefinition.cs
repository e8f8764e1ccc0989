/*
 * Each concrete upgrade supplies its type, its Apply step against shared modifiers, and its
 * modification list, and Remove reuses that list to undo it, so both must refer to the same
 * modifications.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions
{
    [Serializable]
    public abstract class SpiritualUpgradeDefinition : ISpiritualUpgradeDefinition
    {
        /// <summary>
        /// Unity serializes this field, so it can be set per asset, and it starts as true.
        /// </summary>
        [SerializeField]
        private bool enabled = true;
        
        public bool IsEnabled => enabled;
        
        public abstract SpiritualUpgradeType Type { get; }
        public abstract void Apply(Modifiers modifiers);
        public abstract IEnumerable<IModifications> GetModifications(Modifiers modifiers);
        
        /// <summary>
        /// Asks the subclass for the modifications on these modifiers and removes from each the
        /// entries recorded under this upgrade's Type, leaving other upgrades' entries in place.
        /// </summary>
        public void Remove(Modifiers modifiers)
        {
            GetModifications(modifiers)
                .ForEach(modification => modification.Remove(Type));
        }
    }
}
