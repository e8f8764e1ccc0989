/*
 * Exposes the current game tick.
 */
namespace RALVALOR.Core.Time
{
    public interface ITickService
    {
        Tick Tick { get; }
    }
}
