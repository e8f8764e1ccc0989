/*
 * Exposes one integer opinion offset for all groups: the serialized base, which defaults to 0,
 * passed through its modifications object.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Opinions
{
    [Serializable]
    public class AllGroupsOpinionsModifiers
    {
        [SerializeField]
        private int opinionOffset;
        
        [Additive(ModificationEffectTrend.Neutral)]
        public int Offset => OffsetModifications.Calculate(opinionOffset);
        /// <summary>
        /// Built inline with the AllGroupsOpinionOffset attribute type and no faction, so one
        /// instance serves every group.
        /// </summary>
        public ISinglePropertyIntModifications OffsetModifications { get; } = new SinglePropertyIntModifications<AllGroupsOpinionsModifiers>(
            Models.Agents.AgentAttributeType.AllGroupsOpinionOffset,
            nameof(Offset),
            m => m.Offset);
    }
}
