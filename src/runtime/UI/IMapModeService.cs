/*
 * Queries, toggles, enables and disables map modes, and raises an event whenever a mode is enabled
 * or disabled.
 */
namespace RALVALOR.Core.UI
{
    public interface IMapModeService
    {
        public event MapModeEnabledHandler OnMapModeEnabled;
        public event MapModeDisabledHandler OnMapModeDisabled;

        bool IsEnabled(MapMode mapMode);
        void ToggleMapMode(MapMode mapMode);
        void EnableMapMode(MapMode mapMode);
        void DisableMapMode(MapMode mapMode);
    }
}
