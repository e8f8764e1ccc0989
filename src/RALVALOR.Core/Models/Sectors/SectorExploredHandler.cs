/*
 * Handler that receives the result of exploring a sector.
 */
namespace RALVALOR.Core.Models.Sectors
{
    public delegate void SectorExploredHandler(SectorExplorationResult result);
}
