/*
 * Auto-play service that does nothing; its Tick returns at once.
 */
namespace RALVALOR.Core.AutoPlay
{
    public class NoopAutoPlayService : IAutoPlayService
    {
        public void Tick()
        {
        }
    }
}
