/*
 * A building contract that extends IBuilding and declares nothing further.
 */
namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasNightHornAutomationControlBuilding : IBuilding
    {
    }
}
