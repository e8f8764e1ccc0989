/*
 * A position restriction whose Center can also be read and set.
 */
using RALVALOR.Core.Environments;

namespace RALVALOR.Core.Models
{
    public interface IPositionable : IPositionRestriction
    {
        Position Center { get; set; }
    }
}
