/*
 * Defines a medicine consumption effect keyed by a colour type, which applies itself to modifiers
 * for a quadrant and lists the modifications it contributes.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Medicine.Effects
{
    public interface IMedicineConsumptionEffectDefinition
    {
        bool Enabled { get; }
        MedicineConsumptionType Type { get; }
        /// <summary>
        /// The per-agent amount is passed as a function, so the implementation reads the value
        /// current at each call instead of a fixed snapshot.
        /// </summary>
        void Apply(Modifiers modifiers, System.Func<float> consumedAmountPerAgent, QuadrantId quadrantId);
        IEnumerable<IModifications> GetModifications(Modifiers modifiers);
    }

    public enum MedicineConsumptionType
    {
        /// <summary>
        /// Numbering starts at 1, so default(MedicineConsumptionType), which is 0, names no member.
        /// </summary>
        Red = 1,
        Yellow,
        Green
    }
}
