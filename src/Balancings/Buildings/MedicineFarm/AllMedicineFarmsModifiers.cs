/*
 * Holds the tribe-wide medicine farm daily consumption multiplier: a serialized base value of 1
 * that is only read out after it passes through a modifications object built in the constructor.
 */
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm
{
    [System.Serializable]
    public class AllMedicineFarmsModifiers
    {
        [SerializeField] private float dailyConsumptionMultiplier = 1;

        public ISinglePropertyFloatModifications DailyConsumptionModifications { get; }

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float DailyConsumptionMultiplier =>
            DailyConsumptionModifications.Calculate(dailyConsumptionMultiplier);

        public AllMedicineFarmsModifiers()
        {
            // The modifications are keyed by the tribe's MedicineConsumption attribute and get the
            // property's name plus an accessor lambda that reads the modified value back.
            DailyConsumptionModifications = new SinglePropertyFloatModifications<AllMedicineFarmsModifiers>(
                TribeAttributeType.MedicineConsumption, nameof(DailyConsumptionMultiplier),
                m => m.DailyConsumptionMultiplier);
        }
    }
}
