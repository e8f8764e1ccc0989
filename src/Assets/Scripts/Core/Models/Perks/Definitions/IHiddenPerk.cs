/*
 * A marker interface without members or base interfaces, implemented by type alone.
 */
namespace RALVALOR.Core.Models.Perks.Definitions
{
    public interface IHiddenPerk
    {
    }
}
