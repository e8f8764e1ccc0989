/*
 * Five placement display states, with Hide as 0, and a callback that carries the new state.
 */
namespace RALVALOR.Core.Models.Buildings
{
  public enum BuildingCanBePlacedStatus
  {
    Hide,
    CanBePlaced,
    CannotBePlaced,
    CanBePlacedHighlight,
    CannotBePlacedHighlight,
  }

  public delegate void BuildingCanBePlacedStatusChangedHandler(BuildingCanBePlacedStatus buildingCanBePlacedStatus);
}
