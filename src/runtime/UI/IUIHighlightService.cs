/*
 * Streams highlight state as observable bools for building types and UI elements.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.UI
{
    public interface IUIHighlightService
    {
        IObservable<bool> GetBuildingHighlightState(BuildingType buildingType);
        IObservable<bool> GetUIElementState(UIElementId uiElementId);
    }
}
