/*
 * Builds the torch light modifiers for one building type. The constructor fills the inherited
 * LightModifications and RadiusModifications with integer modification sets. Each set is keyed by
 * the torch intensity or radius category and by that building type, and reads its offset from
 * LightEmittingModifiers.
 */
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Balancings.Light;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;

namespace RALVALOR.Core.Balancings.Buildings
{
    [System.Serializable]
    public class BuildingTorchModifiers : TorchModifiers
    {
        public BuildingTorchModifiers(BuildingType buildingType)
        {
            LightModifications = new SinglePropertyIntModifications<LightEmittingModifiers>(
                 ModifierCategoryId.TorchLightIntensity, buildingType,
                 nameof(LightEmittingModifiers.LightIntensityOffset), m => m.LightIntensityOffset
             );

            RadiusModifications = new SinglePropertyIntModifications<LightEmittingModifiers>(
                ModifierCategoryId.TorchLightRadius, buildingType,
                nameof(LightEmittingModifiers.RadiusOffset), m => m.RadiusOffset
            );
        }
    }
}
