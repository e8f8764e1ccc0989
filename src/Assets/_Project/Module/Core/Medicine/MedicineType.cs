/*
 * Converts a medicine type to its storage resource, its consumption type, its front equipment and
 * its name localization key, and tells which types count as enabled. Each switch covers Red,
 * Yellow and Green and throws for any other value.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Medicine
{
    public static class MedicineTypeExtensions
    {
        public static ResourceType ToResourceType(this MedicineType type)
        {
            switch (type)
            {
                case MedicineType.Red: return ResourceType.RedMedicine;
                case MedicineType.Yellow: return ResourceType.YellowMedicine;
                case MedicineType.Green: return ResourceType.GreenMedicine;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Mirrors ToMedicineType on the consumption type, so a round trip returns the same color
        /// for each of the three.
        /// </summary>
        public static MedicineConsumptionType ToMedicineConsumption(this MedicineType type)
        {
            switch (type)
            {
                case MedicineType.Red: return MedicineConsumptionType.Red;
                case MedicineType.Yellow: return MedicineConsumptionType.Yellow;
                case MedicineType.Green: return MedicineConsumptionType.Green;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        public static LocaKey ToNameLocaKey(this MedicineType medicineType)
        {
            // This key has a different shape from the consumption type's key:
            // medicineType.Green.name rather than medicineConsumptionTypes.Green.
            return new LocaKey(TableReferenceId.Tribe, $"medicineType.{medicineType}.name");
        }

        public static bool IsEnabled(this MedicineType medicineType)
        {
            // A plain inequality, not a switch, so every value other than Red counts as enabled,
            // including values outside the three colors.
            return medicineType != MedicineType.Red;
        }

        public static FrontEquipment ToFrontEquipment(this MedicineType medicineType)
        {
            switch (medicineType)
            {
                case MedicineType.Red: return FrontEquipment.RedMedicine;
                case MedicineType.Yellow: return FrontEquipment.YellowMedicine;
                case MedicineType.Green: return FrontEquipment.GreenMedicine;
                default: throw new ArgumentOutOfRangeException(nameof(medicineType), medicineType, null);
            }
        }
    }
}
