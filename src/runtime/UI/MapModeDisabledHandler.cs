/*
 * Callback for a map mode being disabled.
 */
namespace RALVALOR.Core.UI
{
    public delegate void MapModeDisabledHandler(MapMode mapMode);
}
