/*
 * Green consumption effect: Apply registers a fear offset modification for one quadrant. Its value
 * is the per-unit change times the farms' daily consumption multiplier times the consumed amount
 * per agent, e.g. -100 × 1.5 × 0.2 = -30.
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
    public class GreenMedicineConsumptionEffectDefinition : MedicineEffectDefinition
    {
        [SerializeField] float fearOffsetChangePerUnit = -100f;

        public override MedicineConsumptionType Type => MedicineConsumptionType.Green;

        public override void Apply(Modifiers modifiers, Func<float> consumedAmountPerAgent, QuadrantId quadrantId)
        {
            // Read once when Apply runs and captured in the delegate, while consumedAmountPerAgent
            // is called again each time the delegate is evaluated.
            var multiplier = modifiers.Buildings.AllMedicineFarms.DailyConsumptionMultiplier;

            modifiers.Agent.Fear.FearOffsetModifications.AddQuadrant(
                Type,
                () => fearOffsetChangePerUnit * multiplier * consumedAmountPerAgent(),
                quadrantId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
        }
    }
}
