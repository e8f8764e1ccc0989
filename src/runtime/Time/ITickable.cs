/*
 * Implemented by anything that is advanced with a game tick.
 */
namespace RALVALOR.Core.Time
{
    public interface ITickable
    {
        void Tick(Tick tick);
    }
}
