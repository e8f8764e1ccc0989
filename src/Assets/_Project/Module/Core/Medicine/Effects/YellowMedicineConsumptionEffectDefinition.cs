/*
 * Yellow consumption effect: Apply adds a production outcome modification for one quadrant,
 * computed as per-unit change × daily consumption multiplier × consumed amount per agent, e.g. 0.5
 * × 1 × 2 = 1. Unlike the red and green defaults, the per-unit value is positive.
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
    public class YellowMedicineConsumptionEffectDefinition : MedicineEffectDefinition
    {
        [SerializeField] float productionOutcomeChangePerUnit = 0.5f;

        public override MedicineConsumptionType Type => MedicineConsumptionType.Yellow;

        public override void Apply(Modifiers modifiers, Func<float> consumedAmountPerAgent, QuadrantId quadrantId)
        {
            // Read once here and captured, so the registered delegate keeps this multiplier while
            // still calling consumedAmountPerAgent on every evaluation.
            var multiplier = modifiers.Buildings.AllMedicineFarms.DailyConsumptionMultiplier;

            modifiers.Buildings.AllBuildings.ProductionOutcomeModifications.AddQuadrant(
                Type,
                () => productionOutcomeChangePerUnit * multiplier * consumedAmountPerAgent(),
                quadrantId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.AllBuildings.ProductionOutcomeModifications;
        }
    }
}
