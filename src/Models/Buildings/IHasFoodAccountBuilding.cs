/*
 * An IHasAccount subtype that declares no members of its own.
 */
namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasFoodAccountBuilding : IHasAccount
    {
    }
}
