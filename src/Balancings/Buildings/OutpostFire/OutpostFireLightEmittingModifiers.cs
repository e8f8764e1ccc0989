/*
 * Light emission modifiers for the outpost fire, whose only job is to pass
 * BuildingType.OutpostFire to the shared light-emitting modifiers base.
 */
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.OutpostFire
{
    [System.Serializable]
    public class OutpostFireLightEmittingModifiers : LightEmittingModifiers
    {
        public OutpostFireLightEmittingModifiers() : base(BuildingType.OutpostFire)
        {
        }
    }
}
