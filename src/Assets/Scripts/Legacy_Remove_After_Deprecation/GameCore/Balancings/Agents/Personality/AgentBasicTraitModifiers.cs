/*
 * Exposes one integer offset for a single basic trait. The serialized base, 0 by default, goes
 * through a modifications object keyed by that trait type.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Attributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Personality
{
    [Serializable]
    public class AgentBasicTraitModifiers
    {
        public AgentBasicTraitModifiers(BasicTraitType type)
        {
            // Only the trait type identifies this modifications object, so each trait instance
            // gets its own.
            Modifications = new SinglePropertyIntModifications<AgentBasicTraitModifiers>(
                type,
                nameof(Offset),
                m => m.Offset);
        }

        public ISinglePropertyIntModifications Modifications { get; }

        [SerializeField]
        private int offset;
        [Additive(ModificationEffectTrend.Neutral)]
        public int Offset => Modifications.Calculate(offset);
    }
}
