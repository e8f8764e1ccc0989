/*
 * Holds one medicine auto-production chance whose modifications are tied to an attribute type
 * passed to the constructor, so the same class can serve several medicine kinds. Chance has no
 * initializer, so its base is 0 unless serialized data sets it. Every read passes it through
 * ChanceModifications.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.MedicineConsumption
{
    [Serializable]
    public class AgentMedicineAutoProductionModifiers
    {

        public AgentMedicineAutoProductionModifiers(AgentAttributeType agentAttributeType)
        {
            ChanceModifications = new SinglePropertyFloatModifications<AgentMedicineAutoProductionModifiers>(
                agentAttributeType, nameof(Chance), m => m.Chance);
        }

        public ISinglePropertyFloatModifications ChanceModifications { get; }

        [SerializeField]
        private float chance;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float Chance => ChanceModifications.Calculate(chance);
    }
}
