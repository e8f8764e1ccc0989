/*
 * Task modifiers for the spirit lodge, which only pass BuildingType.SpiritLodge to the shared task
 * modifiers base.
 */
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge
{
    [System.Serializable]
    public class SpiritLodgeTaskModifiers : TaskModifiers
    {
        public SpiritLodgeTaskModifiers() : base(BuildingType.SpiritLodge)
        {
        }
    }
}
