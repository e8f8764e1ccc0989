/*
 * Lets a building receive the shared AllBuildingsModifiers through a write-only setter.
 */
using RALVALOR.Core.Balancings.Buildings;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IProductionInBuilding
    {
        AllBuildingsModifiers AllBuildingsModifiers { set; }
    }
}
