/*
 * Extends IHasAccount with no members, so only the type itself differs.
 */
namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasMaterialAccountBuilding : IHasAccount
    {
    }
}
