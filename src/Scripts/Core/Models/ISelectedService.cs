/*
 * Holds a selected T that may be null, changed by Select, ClearSelection, SelectNext or
 * SelectPrevious, with Unity KeyCode hotkeys for stepping and an event giving the old and new
 * selections.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace RALVALOR.Core.Models
{
    public interface ISelectedService<T> : ISelectedService where T: class
    {
        event SelectionChangedHandler<T> OnSelectionChanged;
        
        [CanBeNull]
        T Selected { get; }
        
        void Select(T element);

        void ClearSelection();
        
        void SelectNext();

        void SelectPrevious();
        
        KeyCode SelectNextHotKey { get; }
        KeyCode SelectPreviousHotKey { get; }
    }
}
