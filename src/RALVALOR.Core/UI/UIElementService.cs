/*
 * Tracks which UI elements are visible, which are locked against change, and in what order they
 * were opened, and raises an event for every change. ShowUiElement and HideUiElement are the only
 * writers of visibility. Each first checks that every element in the relevant
 * UIElementIdExtensions hide list is unlocked, aborting otherwise, then hides those elements
 * recursively before flipping its own state. ToggleUiElement and TryHideLastUiElement route
 * through them, and SetCanBeToggled locks or unlocks an element for all of these.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class UIElementService : IUIElementService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(UIElementService));

        /// <summary>
        /// Each of the three dictionaries has one entry per value that Enums.GetValues yields, so
        /// every element starts hidden, unlocked and with a show count of zero. An id missing from
        /// them makes the indexers throw KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<UIElementId, bool> _states = Enums.GetValues<UIElementId>().ToDictionary(id => id, _ => false);
        private readonly IDictionary<UIElementId, bool> _canBeToggled = Enums.GetValues<UIElementId>().ToDictionary(id => id, _ => true);
        private readonly IDictionary<UIElementId, int> _timesShown = Enums.GetValues<UIElementId>().ToDictionary(id => id, _ => 0);
        /// <summary>
        /// Opening order with the most recent last. It holds no duplicates, because showing an
        /// already visible element returns early.
        /// </summary>
        private readonly IList<UIElementId> _openedUiElements = new List<UIElementId>();

        public event UIElementShownHandler? OnUIElementShown;
        public event UIElementHiddenHandler? OnUIElementHidden;
        public event UIElementStateChangedHandler? OnUIElementStateChanged;
        public event UIElementCanBeToggledChangedHandler? OnUIElementCanBeToggledChanged;

        /// <summary>
        /// Enumerable.Last throws InvalidOperationException when nothing is open, so check
        /// AnyUiElementShown first.
        /// </summary>
        public UIElementId LastOpenedUiElement => _openedUiElements.Last();

        public void ToggleUiElement(UIElementId uiElementId)
        {
            if (!_canBeToggled[uiElementId])
            {
                return;
            }

            if (!_states[uiElementId])
            {
                ShowUiElement(uiElementId);
                return;
            }

            HideUiElement(uiElementId);
        }

        public void ShowUiElement(UIElementId uiElementId)
        {
            if (!_canBeToggled[uiElementId] || _states[uiElementId])
            {
                return;
            }
            // Any locked element in the list cancels the whole show before anything is hidden, so
            // a partly applied show cannot happen.
            foreach (var otherToHide in uiElementId.OthersToHideWhenShown())
            {
                if (!_canBeToggled[otherToHide])
                {
                    return;
                }
            }
            foreach (var otherToHide in uiElementId.OthersToHideWhenShown())
            {
                HideUiElement(otherToHide);
            }

            // This always sets the state to true, because a visible element returned above.
            _states[uiElementId] = !_states[uiElementId];

            if (uiElementId.IsAddedToOpenedUiElements())
            {
                _openedUiElements.Add(uiElementId);
            }

            Logger.LogInfo($"Shown {uiElementId}");
            // The count is pre-incremented, so listeners receive 1 on the first show.
            OnUIElementShown?.Invoke(uiElementId, ++_timesShown[uiElementId]);
            OnUIElementStateChanged?.Invoke(uiElementId, true);
        }

        public void HideUiElement(UIElementId uiElementId)
        {
            if (!_canBeToggled[uiElementId] || !_states[uiElementId])
            {
                return;
            }

            // This is the same all-or-nothing check as in ShowUiElement; the nested hides then
            // recurse through this method.
            foreach (var otherToHide in uiElementId.OthersToHideWhenHidden())
            {
                if (!_canBeToggled[otherToHide])
                {
                    return;
                }
            }
            foreach (var otherToHide in uiElementId.OthersToHideWhenHidden())
            {
                HideUiElement(otherToHide);
            }

            Logger.LogInfo($"Hidden {uiElementId}");

            _states[uiElementId] = !_states[uiElementId];
            // This call does nothing for DebugWindow, which is never added to the list.
            _openedUiElements.Remove(uiElementId);
            OnUIElementHidden?.Invoke(uiElementId);
            OnUIElementStateChanged?.Invoke(uiElementId, false);
        }

        public bool AnyUiElementShown => _openedUiElements.Count > 0;

        public bool TryHideLastUiElement()
        {
            if (!AnyUiElementShown)
            {
                return false;
            }
            var lastElement = _openedUiElements[^1];
            if (!lastElement.CanBeClosedWithEscape())
            {
                return false;
            }
            HideUiElement(lastElement);
            return true;
        }

        public bool IsVisible(UIElementId uiElementId) => _states[uiElementId];

        public void SetCanBeToggled(UIElementId uiElementId, bool value)
        {
            _canBeToggled[uiElementId] = value;
            OnUIElementCanBeToggledChanged?.Invoke(uiElementId, value);
        }

        public bool CanBeToggled(UIElementId uiElementId) => _canBeToggled[uiElementId];
    }
}
