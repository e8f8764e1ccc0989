using JetBrains.Annotations;
using UnityEngine;

namespace RALVALOR.Core.Models
{
    public interface ISelectedService<T> where T: class
    {
        event SelectionChangedHandler<T> OnSelectionChanged;
        
        [CanBeNull]
        T Selected { get; }
        bool CanChangeSelection { get; }
        
        void Select(T element);

        void ClearSelection();
        
        void SelectNext();

        void SelectPrevious();
        
        KeyCode SelectNextHotKey { get; }
        KeyCode SelectPreviousHotKey { get; }
    }
}
