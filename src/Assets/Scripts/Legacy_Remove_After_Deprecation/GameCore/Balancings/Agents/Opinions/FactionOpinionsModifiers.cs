/*
 * Exposes one integer opinion offset for one faction. The serialized base goes through a
 * modifications object keyed by that faction and by the individual-faction-offset attribute type.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Opinions
{
    [Serializable]
    public class FactionOpinionsModifiers
    {
        public FactionOpinionsModifiers(FactionType type)
        {
            // The faction type is passed before the attribute type here, so modifications for
            // different factions stay separate even though they share the same attribute type.
            OffsetModifications = new SinglePropertyIntModifications<FactionOpinionsModifiers>(
                type,
                AgentAttributeType.IndividualFactionOpinionOffset,
                nameof(Offset),
                m => m.Offset);
        }

        public ISinglePropertyIntModifications OffsetModifications { get; }

        [SerializeField]
        private int opinionOffset;

        [Additive(ModificationEffectTrend.Neutral)]
        public int Offset => OffsetModifications.Calculate(opinionOffset);
    }
}
