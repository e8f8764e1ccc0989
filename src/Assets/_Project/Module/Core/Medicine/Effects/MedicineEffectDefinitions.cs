using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Medicine.Effects
{
    /// <summary>
    /// Basic data holder, so we don't have to add a new medicine effect everywhere in the code 
    /// </summary>
    [Serializable]
    public class MedicineEffectDefinitions
    {
        [SerializeField] GreenMedicineConsumptionEffectDefinition green = new GreenMedicineConsumptionEffectDefinition();
        [SerializeField] YellowMedicineConsumptionEffectDefinition yellow = new YellowMedicineConsumptionEffectDefinition();
        [SerializeField] RedMedicineConsumptionEffectDefinition red = new RedMedicineConsumptionEffectDefinition();

        public GreenMedicineConsumptionEffectDefinition Green => green;

        public YellowMedicineConsumptionEffectDefinition Yellow => yellow;

        public RedMedicineConsumptionEffectDefinition Red => red;
    }
}
