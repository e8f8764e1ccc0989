/*
 * Switches the night horn between active and inactive. Each activate, deactivate or toggle call
 * carries a NightHornMode, and OnNightHornStatusChanged reports the resulting status together with
 * that mode. The service also exposes the Unity KeyCode bound to the horn and an associated perk
 * type.
 */
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.NightHorn
{
    public delegate void NightHornStatusChangedHandler(
        NightHornStatus status,
        NightHornMode mode
    );

    /// <summary>
    /// Service for managing the night horn functionality.
    /// </summary>
    public interface INightHornService
    {
        NightHornStatus Status { get; }
        void Activate(NightHornMode mode);
        void Deactivate(NightHornMode mode);
        void Toggle(NightHornMode mode);
        KeyCode Hotkey { get; }
        PerkType PerkType { get; }
        event NightHornStatusChangedHandler OnNightHornStatusChanged;
    }
}
