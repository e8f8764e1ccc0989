/*
 * Exposes one tolerance object through a getter; the interface declares no setter.
 */
namespace RALVALOR.Core.Models.Tribe.Tolerance
{
    public interface IToleranceService
    {
        ITolerance Tolerance { get; }
    }
}
