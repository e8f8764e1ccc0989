/*
 * Task modifier set bound to `BuildingType.Excavation`.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.Excavation
{
    [Serializable]
    public class ExcavationTaskModifiers : TaskModifiers
    {
        public ExcavationTaskModifiers() : base(BuildingType.Excavation)
        {
        }
    }
}
