/*
 * Holds an Optional selected building, lets callers clear it or step to the next or previous
 * building, and exposes the Unity KeyCode hotkeys for stepping.
 */
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings
{
    public interface ISelectedBuildingService
    {
        event BuildingSelectedHandler OnBuildingSelectedChanged;

        Optional<IBuilding> SelectedBuilding { get; }
        void ClearSelection();
        void SelectNext();
        void SelectPrevious();

        KeyCode SelectNextHotKey { get; }
        KeyCode SelectPreviousHotKey { get; }
    }
}
