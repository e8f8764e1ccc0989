/*
 * A perk that is also modifiable and exposes an integer Count.
 */
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Perks
{
    public interface IGroupedPerk : IPerk, IModifiable
    {
        int Count { get; }
    }
}
