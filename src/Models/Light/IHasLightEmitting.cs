/*
 * A building that ticks, has a position, restricts placement and can be focused, with its light
 * component held in a settable Light property.
 */
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Light
{
    public interface IHasLightEmitting : IBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
    {
        ILightEmitting Light { get; set; }
    }
}
