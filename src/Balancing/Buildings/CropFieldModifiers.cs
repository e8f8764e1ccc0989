/*
 * Crop field modifiers. Growth is a countable resource modifier set built with
 * `BuildingType.CropField` and `ModifierCategoryId.NoCropGrowth`.
 */
using System;
using RALVALOR.Core.Balancings.CountableResources;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications.Modifiers;

namespace RALVALOR.Core.Balancings.Buildings.CropField
{
    [Serializable]
    public class CropFieldModifiers : BuildingModifiers
    {
        [UnityEngine.SerializeField] private CountableResourceModifiers growth = new CountableResourceModifiers(
            BuildingType.CropField, ModifierCategoryId.NoCropGrowth);

        public CropFieldModifiers() : base(BuildingType.CropField)
        {
        }

        /// <summary>
        /// Exposed only through `ICountableResourceModifiers`, so callers reach just that
        /// interface's members.
        /// </summary>
        public ICountableResourceModifiers Growth => growth;
    }
}
