/*
 * Contract for one medicine distribution. It takes in delivered amounts and holds a ritual store
 * and a consumption store, with the split set through StorageForRitualRatio. It reports
 * consumption for the current period, per agent and in total. It can be modified and ticked, and
 * it serialises to a DTO.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public interface IMedicineDistribution : IModifiable, ITickable
    {
        event MedicineEffectChangedHandler OnChanged;
        event ConsumedAmountInCurrentPeriodChangedHandler OnConsumedAmountInCurrentPeriodChanged;

        bool Enabled { get; }
        void Deliver(float amount);
        /// <summary>
        /// Returns a float, so callers should use the returned amount instead of assuming the
        /// requested amount was granted.
        /// </summary>
        float GetForRitual(float amount);
        float StorageForRitualRatio { get; set; }
        float ConsumedAmountInCurrentPeriod { get; }
        float ConsumedAmountInCurrentPeriodPerAgent { get; }
        float ConsumedAmountTotal { get; }
        int ConsumptionLastsInTicks { get; }
        float StorageForRitual { get; }
        float StorageForConsumption { get; }
        IMedicineConsumptionEffectDefinition Definition { get; }

        MedicineDistributionDto ToDto();
    }

    /// <summary>
    /// Parameterless, so OnChanged subscribers must re-read the distribution's properties to learn
    /// the new state.
    /// </summary>
    public delegate void MedicineEffectChangedHandler();
}
