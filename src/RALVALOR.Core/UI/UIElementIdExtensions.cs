/*
 * Static lookup tables keyed by UIElementId that give each element a localisation key, an optional
 * hotkey and its window-management rules. UIElementService reads IsAddedToOpenedUiElements,
 * CanBeClosedWithEscape and the two OthersToHide sequences. Showing an element first hides
 * everything in its OthersToHideWhenShown list, and hiding one first hides its
 * OthersToHideWhenHidden list, so these tables decide which windows can be open together. The show
 * lists are not symmetric: opening CurrentAct after TribeWindow leaves both visible, while opening
 * TribeWindow after CurrentAct closes CurrentAct.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Localization;
using UnityEngine;

namespace RALVALOR.Core.UI
{
    /// <summary>
    /// Every method is a stateless function of the id, so the answers cannot change at runtime. A
    /// new UIElementId needs an arm in both iterator switches, or enumerating them throws
    /// ArgumentOutOfRangeException; the other methods fall back to their discard arm.
    /// </summary>
    public static class UIElementIdExtensions
    {
        /// <summary>
        /// The key is built from the enum member name through interpolation, so TribeWindow becomes
        /// "UIElementIds.TribeWindow" in the Game table, and renaming a member changes its key. An
        /// integer that is not a defined member formats as its number, which yields a key such as
        /// "UIElementIds.99".
        /// </summary>
        public static LocaKey ToNameLocaKey(this UIElementId uiElementId) =>
            new LocaKey(TableReferenceId.Game, $"UIElementIds.{uiElementId}");

        /// <summary>
        /// Ten elements have a key and everything else returns null, so callers must handle the
        /// null case. The ten keys are distinct, so a pressed key maps back to at most one element.
        /// </summary>
        public static KeyCode? ToKeyCode(this UIElementId uiElementId) => uiElementId switch
        {
            UIElementId.AgentsWindow => KeyCode.M,
            UIElementId.BuildingWindow => KeyCode.B,
            UIElementId.BuildingUpgrades => KeyCode.U,
            UIElementId.CohesionWindow => KeyCode.C,
            UIElementId.SpiritualUpgrades => KeyCode.R,
            UIElementId.GamePreferences => KeyCode.Escape,
            UIElementId.Philosophies => KeyCode.P,
            UIElementId.TribeWindow => KeyCode.T,
            UIElementId.DebugWindow => KeyCode.X,
            UIElementId.CheatWindow => KeyCode.Y,
            _ => null
        };

        /// <summary>
        /// Returns true only for DebugWindow and CheatWindow, the two elements bound to X and Y
        /// above. How a second stroke is detected is left to the caller.
        /// </summary>
        public static bool RequiresDoubleKeyStroke(this UIElementId uiElementId) => uiElementId switch
        {
            UIElementId.DebugWindow => true,
            UIElementId.CheatWindow => true,
            _ => false
        };

        /// <summary>
        /// Returns false only for DebugWindow, so UIElementService never records it in its opened
        /// list. It does not count toward AnyUiElementShown and is never chosen by
        /// TryHideLastUiElement, although IsVisible still reports it.
        /// </summary>
        public static bool IsAddedToOpenedUiElements(this UIElementId uiElementId) => uiElementId switch
        {
            UIElementId.DebugWindow => false,
            _ => true
        };

        /// <summary>
        /// Returns false only for LoadingScreen; every other id, including any value not named in
        /// this file, reaches the discard arm and returns true.
        /// </summary>
        public static bool CanBeClosedByEventWindow(this UIElementId uiElementId) => uiElementId switch
        {
            UIElementId.LoadingScreen => false,
            _ => true
        };

        /// <summary>
        /// TryHideLastUiElement consults this. When LoadingScreen is the most recently opened
        /// element, that call returns false and leaves it, and everything opened before it,
        /// untouched.
        /// </summary>
        public static bool CanBeClosedWithEscape(this UIElementId uiElementId) => uiElementId switch
        {
            UIElementId.LoadingScreen => false,
            _ => true
        };

        /// <summary>
        /// This is an iterator, so the body runs only when the result is enumerated, and the
        /// exception for an unlisted id surfaces during the foreach rather than at the call.
        /// UIElementService enumerates it twice per show: once to check that each listed element is
        /// unlocked, then once to hide them in the order yielded here. Listing an element that is
        /// not visible does no harm, because HideUiElement returns early for it.
        /// </summary>
        public static IEnumerable<UIElementId> OthersToHideWhenShown(this UIElementId uiElement)
        {
            switch (uiElement)
            {
                // AgentsWindow hides AgentSelectedWindow but not BuildingSelectedWindow or
                // CaravanSelectedWindow, so a building or caravan selection panel stays open
                // beside it. It also leaves GamePreferences and both result windows alone.
                case UIElementId.AgentsWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // Selecting an agent closes the other four selection panels (building, caravan,
                // trade route, locust hive) and AgentsWindow as well. A successful show of this
                // panel therefore leaves it as the only visible selection panel.
                case UIElementId.AgentSelectedWindow:
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // BuildingSelectedWindow and CaravanSelectedWindow hide only the other selection
                // panels plus BuildingWindow, SendOutpostCaravan and TribeWindow. Windows such as
                // Philosophies, CohesionWindow or CurrentAct stay open beneath them.
                case UIElementId.BuildingSelectedWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                case UIElementId.CaravanSelectedWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // Opening BuildingWindow closes all five selection panels and every main window
                // named here except the preferences and result screens. Compare BuildingUpgrades
                // below, which leaves BuildingSelectedWindow, CaravanSelectedWindow and
                // LocustHiveSelectedWindow open.
                case UIElementId.BuildingWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    break;
                // Worked case: with BuildingSelectedWindow open, showing BuildingUpgrades leaves
                // it visible, whereas showing BuildingWindow would hide it first.
                case UIElementId.BuildingUpgrades:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // The three choose panels are absent from this list, so showing SpiritualUpgrades
                // leaves an already open choose panel in place. They are closed when
                // SpiritualUpgrades is hidden, through OthersToHideWhenHidden.
                case UIElementId.SpiritualUpgrades:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // The three choose panels exclude one another: showing ChooseGreen hides ChooseRed
                // and ChooseYellow. A successful show therefore leaves only the chosen panel of
                // the three visible.
                case UIElementId.SpiritualUpgrades_ChooseGreen:
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    break;
                case UIElementId.SpiritualUpgrades_ChooseRed:
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    break;
                case UIElementId.SpiritualUpgrades_ChooseYellow:
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    break;
                // GroupsWindow and Philosophies share a core list of main windows and differ only
                // by naming each other. Of the selection panels, they close AgentSelectedWindow
                // and TradeRouteSelectedWindow but keep BuildingSelectedWindow,
                // CaravanSelectedWindow and LocustHiveSelectedWindow.
                case UIElementId.GroupsWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                case UIElementId.Philosophies:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // Three lists name GamePreferences: JourneyWindow, ResultWindowDisclaimer and
                // ResultWindow. Opening any of the three closes the preferences screen, while
                // GamePreferences itself hides nothing when shown.
                case UIElementId.JourneyWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GamePreferences;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // ResultWindowDisclaimer and ResultWindow each hide the other, so showing one
                // replaces the other. Of the ids named in this file, only DebugWindow,
                // CheatWindow, LoadingScreen and SaveGameOverlay stay open when either is shown.
                case UIElementId.ResultWindowDisclaimer:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GamePreferences;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.ResultWindow;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    break;
                // This list matches the disclaimer's, with ResultWindowDisclaimer in place of
                // ResultWindow and two entries in a different order. The order only changes the
                // sequence of the hidden events.
                case UIElementId.ResultWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GamePreferences;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.ResultWindowDisclaimer;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    break;
                // TribeWindow closes every selection panel and the main windows, including
                // CurrentAct. CurrentAct's own list does not name TribeWindow, so the pair's
                // outcome depends on which opens last.
                case UIElementId.TribeWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    break;
                // CurrentAct and CohesionWindow name each other but not TribeWindow. Of the
                // selection panels, they close only AgentSelectedWindow and
                // TradeRouteSelectedWindow.
                case UIElementId.CurrentAct:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    break;
                // CurrentAct comes first here, so its hidden event fires before the others when
                // CohesionWindow opens.
                case UIElementId.CohesionWindow:
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    break;
                // SendOutpostCaravan hides only four elements, so main windows such as
                // AgentsWindow or BuildingWindow stay visible beside it, although most of those
                // windows hide SendOutpostCaravan when they open.
                case UIElementId.SendOutpostCaravan:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // Unlike the building and caravan panels, TradeRouteSelectedWindow closes every
                // main window named here except the preferences and result screens, in addition to
                // the other selection panels.
                case UIElementId.TradeRouteSelectedWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.AgentsWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingUpgrades;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.CohesionWindow;
                    yield return UIElementId.CurrentAct;
                    yield return UIElementId.GroupsWindow;
                    yield return UIElementId.JourneyWindow;
                    yield return UIElementId.Philosophies;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.SpiritualUpgrades;
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield return UIElementId.TribeWindow;
                    yield return UIElementId.LocustHiveSelectedWindow;
                    break;
                // This list is CaravanSelectedWindow's with LocustHiveSelectedWindow and
                // CaravanSelectedWindow swapped, so these two panels replace each other.
                case UIElementId.LocustHiveSelectedWindow:
                    yield return UIElementId.AgentSelectedWindow;
                    yield return UIElementId.BuildingSelectedWindow;
                    yield return UIElementId.BuildingWindow;
                    yield return UIElementId.SendOutpostCaravan;
                    yield return UIElementId.TradeRouteSelectedWindow;
                    yield return UIElementId.CaravanSelectedWindow;
                    yield return UIElementId.TribeWindow;
                    break;
                // These ids hide nothing when shown. The empty sequence lets both loops in
                // ShowUiElement finish at once, so the element is then simply marked visible.
                case UIElementId.GamePreferences:
                case UIElementId.DebugWindow:
                case UIElementId.CheatWindow:
                case UIElementId.LoadingScreen:
                case UIElementId.SaveGameOverlay:
                    yield break;
                // An id not named above throws, but only once the sequence is enumerated.
                // ShowUiElement returns before enumerating for a locked or already visible
                // element, so those calls return quietly even for an unlisted id.
                default: throw new ArgumentOutOfRangeException(nameof(uiElement), uiElement, null);
            }
        }

        /// <summary>
        /// Lists the elements to close before the given element closes. Only SpiritualUpgrades has
        /// a non-empty list; every other named id yields nothing, and unnamed ids throw when
        /// enumerated.
        /// </summary>
        public static IEnumerable<UIElementId> OthersToHideWhenHidden(this UIElementId uiElement)
        {
            switch (uiElement)
            {
                // Hiding any of these closes the element alone and leaves all other elements as
                // they are.
                case UIElementId.AgentsWindow:
                case UIElementId.AgentSelectedWindow:
                case UIElementId.BuildingWindow:
                case UIElementId.BuildingUpgrades:
                case UIElementId.CurrentAct:
                case UIElementId.SpiritualUpgrades_ChooseRed:
                case UIElementId.SpiritualUpgrades_ChooseGreen:
                case UIElementId.SpiritualUpgrades_ChooseYellow:
                case UIElementId.GamePreferences:
                case UIElementId.GroupsWindow:
                case UIElementId.Philosophies:
                case UIElementId.JourneyWindow:
                case UIElementId.ResultWindow:
                case UIElementId.ResultWindowDisclaimer:
                case UIElementId.TribeWindow:
                case UIElementId.SendOutpostCaravan:
                case UIElementId.TradeRouteSelectedWindow:
                case UIElementId.CaravanSelectedWindow:
                case UIElementId.DebugWindow:
                case UIElementId.CheatWindow:
                case UIElementId.CohesionWindow:
                case UIElementId.LoadingScreen:
                case UIElementId.SaveGameOverlay:
                case UIElementId.LocustHiveSelectedWindow:
                    yield break;
                // This id has its own arm but gives the same empty result as the group above.
                case UIElementId.BuildingSelectedWindow:
                    yield break;
                // Hiding SpiritualUpgrades first hides whichever choose panel is open. If any of
                // the three is locked through SetCanBeToggled, even one that is not visible,
                // UIElementService abandons the whole hide and SpiritualUpgrades stays visible.
                case UIElementId.SpiritualUpgrades:
                    yield return UIElementId.SpiritualUpgrades_ChooseGreen;
                    yield return UIElementId.SpiritualUpgrades_ChooseRed;
                    yield return UIElementId.SpiritualUpgrades_ChooseYellow;
                    yield break;
                // As in OthersToHideWhenShown, the exception is raised during enumeration.
                // HideUiElement reaches that point only for an unlocked, visible element.
                default: throw new ArgumentOutOfRangeException(nameof(uiElement), uiElement, null);
            }
        }
    }
}
