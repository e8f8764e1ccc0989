/*
 * Maps a consumption type to localization keys, a stylesheet class name, the matching medicine
 * type and spiritual upgrade tree. It also defines the serializable base for the colored
 * consumption effects. Each subclass names its type, registers its per-quadrant modification in
 * Apply, and lists the modification collections it touches in GetModifications.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Medicine.Effects
{
    public static class MedicineEffectTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this MedicineConsumptionType type)
        {
            // The key is built from the enum member name, e.g. Green gives
            // medicineConsumptionTypes.Green in the Tribe table, so renaming a member changes the
            // key.
            return new LocaKey(TableReferenceId.Tribe, $"medicineConsumptionTypes.{type}");
        }

        public static LocaKey ToConsumptionEffectDescriptionLocaKey(this MedicineConsumptionType type)
        {
            return new LocaKey(
                TableReferenceId.Tribe,
                $"medicineConsumptionTypes.{type}.consumptionEffectDescription");
        }

        public static string ToPerkUssClassName(this MedicineConsumptionType type)
        {
            // Uses the kebab-case form of the enum name, so renaming a member also changes the
            // stylesheet class this returns.
            return "perk-medicine-consumption-type-" + type.ToKebabCase();
        }

        public static MedicineType ToMedicineType(this MedicineConsumptionType type)
        {
            switch (type)
            {
                case MedicineConsumptionType.Red: return MedicineType.Red;
                case MedicineConsumptionType.Yellow: return MedicineType.Yellow;
                case MedicineConsumptionType.Green: return MedicineType.Green;
                // Only the three colors map; any other value throws instead of falling back to a
                // default.
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        public static SpiritualUpgradeTreeType ToSpiritualUpgradeTreeType(this MedicineConsumptionType type)
        {
            switch (type)
            {
                case MedicineConsumptionType.Red: return SpiritualUpgradeTreeType.Red;
                case MedicineConsumptionType.Yellow: return SpiritualUpgradeTreeType.Yellow;
                case MedicineConsumptionType.Green: return SpiritualUpgradeTreeType.Green;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }

    [Serializable]
    public abstract class MedicineEffectDefinition : IMedicineConsumptionEffectDefinition
    {
        /// <summary>
        /// Defaults to true for new instances; this base only exposes the flag, so honoring it is
        /// left to whoever reads Enabled.
        /// </summary>
        [SerializeField] bool enabled = true;

        public abstract MedicineConsumptionType Type { get; }

        public bool Enabled => enabled;

        public abstract void Apply(
            Modifiers modifiers,
            Func<float> consumedAmountPerAgent,
            QuadrantId quadrantId);

        public abstract IEnumerable<IModifications> GetModifications(Modifiers modifiers);
    }
}
