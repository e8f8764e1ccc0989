/*
 * Holds a single selected element and raises OnSelectionChanged with the previous and new values
 * only when the selection really changes. Select and ClearSelection set it directly, while
 * SelectNext and SelectPrevious move from the current element through abstract neighbour lookups,
 * which subclasses can build on the wrap-around list helpers.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace RALVALOR.Core.Models
{
    public abstract class SelectedService<T> : ISelectedService<T> where T : class
    {
        private T _selected;
        public abstract bool CanChangeSelection { get; }

        protected T GetNextOf(T element, IList<T> allElements)
        {
            // IndexOf gives -1 for an element not in the list, so that case yields the first
            // element; with three items, index 2 gives 3, which equals Count and wraps to 0.
            var nextIndex = allElements.IndexOf(element) + 1;
            if (nextIndex == allElements.Count)
                nextIndex = 0;
            return allElements[nextIndex];
        }

        protected T GetPreviousOf([CanBeNull] T element, IList<T> allElements)
        {
            // A null or absent element gives -1 - 1 = -2, and index 0 gives -1; both wrap to the
            // last element.
            var previousIndex = allElements.IndexOf(element) - 1;
            if (previousIndex < 0)
                previousIndex = allElements.Count - 1;
            return allElements[previousIndex];
        }

        protected abstract T GetNextOf(T element);
        protected abstract T GetPreviousOf(T element);

        public event SelectionChangedHandler<T> OnSelectionChanged;

        public T Selected
        {
            get => _selected;
            private set
            {
                var previous = _selected;
                // Static Equals handles null on either side, so clearing an empty selection raises
                // no event.
                if (Equals(value, previous)) return;
                _selected = value;
                OnSelectionChanged?.Invoke(previous, value);
            }
        }

        public void Select(T element)
        {
            Selected = element;
        }

        public void ClearSelection()
        {
            Selected = null;
        }

        public void SelectNext()
        {
            // Stepping needs a current element to find its neighbour.
            if (Selected == null) throw new InvalidOperationException("Can not select next, nothing is selected yet");
            Selected = GetNextOf(Selected);
        }

        public void SelectPrevious()
        {
            if (Selected == null) throw new InvalidOperationException("Can not select next, nothing is selected yet");
            Selected = GetPreviousOf(Selected);
        }

        public KeyCode SelectNextHotKey => KeyCode.K;
        public KeyCode SelectPreviousHotKey => KeyCode.J;
    }
}
