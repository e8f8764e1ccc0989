/*
 * Handler that passes an exploration status change result.
 */
namespace RALVALOR.Core.Models.Tiles.Exploration
{
    public delegate void ExplorationStatusChangedHandler(
        ExplorationStatusChangedResult result);
}
