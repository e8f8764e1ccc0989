/*
 * Callback for a map mode being enabled.
 */
namespace RALVALOR.Core.UI
{
    public delegate void MapModeEnabledHandler(MapMode mapMode);
}
