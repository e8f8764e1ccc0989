/*
 * Has the same building base set as IHasAccount, but exposes a read-only local resource storage
 * instead.
 */
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasLocalStorage : IBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
    {
        IResourceStorage LocalStorage { get; }
    }
}
