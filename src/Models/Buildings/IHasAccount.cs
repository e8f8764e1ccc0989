/*
 * A building that ticks, has a position and position restriction, can be focused, and owns a
 * replaceable resource account that keeps history.
 */
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasAccount : IBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
    {
        IHistoryResourceStorage Account { get; set; }
    }
}
