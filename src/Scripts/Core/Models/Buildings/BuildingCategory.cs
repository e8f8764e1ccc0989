/*
 * Holds one building category, LightBuildings, which as 0 is also the enum's default value.
 */
namespace RALVALOR.Core.Models.Buildings
{
  public enum BuildingCategory
  {
    LightBuildings = 0,
  }
}
