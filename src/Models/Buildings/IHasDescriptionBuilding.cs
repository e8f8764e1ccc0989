/*
 * A building contract that extends IBuilding with no added members.
 */
namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasDescriptionBuilding : IBuilding
    {
    }
}
