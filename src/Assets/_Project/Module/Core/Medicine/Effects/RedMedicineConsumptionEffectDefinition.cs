/*
 * Red consumption effect: Apply adds a discontent modification for one quadrant, computed as
 * per-unit change × daily consumption multiplier × consumed amount per agent, e.g. -150 × 2 × 0.3
 * = -90.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Medicine.Effects
{
    [Serializable]
    public class RedMedicineConsumptionEffectDefinition : MedicineEffectDefinition
    {
        [SerializeField] float discontentOffsetChangePerUnit = -150f;

        public override MedicineConsumptionType Type => MedicineConsumptionType.Red;

        public override void Apply(Modifiers modifiers, Func<float> consumedAmountPerAgent, QuadrantId quadrantId)
        {
            // Captured as a value at Apply time; only the consumed amount is re-read through its
            // delegate on each evaluation.
            var multiplier = modifiers.Buildings.AllMedicineFarms.DailyConsumptionMultiplier;

            modifiers.Agent.Discontent.Modifications.AddQuadrant(
                Type,
                () => discontentOffsetChangePerUnit * multiplier * consumedAmountPerAgent(),
                quadrantId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
