/*
 * A component whose BuildingCanBePlacedStatus is set through Toggle, read through Status and
 * reported through OnStatusChanged.
 */
namespace RALVALOR.Core.Models.Buildings
{
    public interface ICanShowIfBuildingCanBePlaced
    {
        event BuildingCanBePlacedStatusChangedHandler OnStatusChanged;
        void Toggle(BuildingCanBePlacedStatus status);
        BuildingCanBePlacedStatus Status { get; }
    }
}
