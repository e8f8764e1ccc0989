/*
 * Gives callers read-only access to one influence gain object.
 */
namespace RALVALOR.Core.Models.Tribe.InfluenceGain
{
    public interface IInfluenceGainService
    {
        IInfluenceGain InfluenceGain { get; }
    }
}
