/*
 * Holds the latest placement status and raises OnStatusChanged only when Toggle receives a status
 * that differs from the current one. The status is stored whether or not it changed, and it may be
 * null.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Models.Buildings.Types;

namespace RALVALOR.Core.Models.Buildings
{
public class CanShowIfBuildingCanBePlaced : ICanShowIfBuildingCanBePlaced
{
    public event BuildingCanBePlacedStatusChangedHandler OnStatusChanged;

    public void Toggle(BuildingCanBePlacedStatus status)
    {
        var hasChanged = Status != status;
        Status = status;
        if(hasChanged)
            OnStatusChanged?.Invoke(Status);
    }

    [CanBeNull]
    public BuildingCanBePlacedStatus Status { get; private set; }
}
}
