/*
 * Drives interactive placement. Initiate takes a BuildingType, and the argument-free Place,
 * PlaceAndContinue and Abort then act on the pending building exposed as BuildingToPlace, which
 * may be null. Flags report whether a placement is ongoing, allowed, allowed at the hovered
 * position and affordable. Refund takes an already placed building.
 */
using RALVALOR.Core.Models.Buildings.BuildingsToPlace;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings
{
    public delegate void PlacedHandler();

    public delegate void PositionChangedHandler(Position position);

    /// <summary>
    /// This is not the StatusChangedHandler in the Factions namespace, which takes a FactionStatus;
    /// importing both namespaces makes the name ambiguous.
    /// </summary>
    public delegate void StatusChangedHandler();

    public delegate void PlacementOngoingChangedHandler(bool placementOngoing);

    public interface IPlaceBuildingService
    {
        event PositionChangedHandler OnPositionChanged;
        event StatusChangedHandler OnStatusChanged;
        event PlacementOngoingChangedHandler OnPlacementOngoingChanged;

        IBuilding? BuildingToPlace { get; }

        void Initiate(BuildingType buildingType);

        void Place();
        void PlaceAndContinue();
        void Abort();
        void Refund(IBuilding building);

        bool PlacementOngoing { get; }
        bool CanBePlaced { get; }
        bool CanBePlacedAtHoveredPosition { get; }
        bool HasEnoughResourcesToPlace { get; }
    }
}
