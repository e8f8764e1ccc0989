using UnityEngine;

namespace RALVALOR.Core.Models
{
    public interface ISelectedService
    {
        bool CanChangeSelection { get; }
    }

    public interface ISelectedService<out T> : ISelectedService where T : class
    {
        T Selected { get; }

        void ClearSelection();

        void SelectNext();

        void SelectPrevious();

        KeyCode SelectNextHotKey { get; }

        KeyCode SelectPreviousHotKey { get; }

        event SelectionChangedHandler<T> OnSelectionChanged;
    }

    public delegate void SelectionChangedHandler<in T>(T previous, T current) where T : class;
}
