/*
 * Callback run after persisted data has been loaded.
 */
namespace RALVALOR.Core.Persistence
{
    public interface IPersistenceObserver
    {
        void OnLoaded();
    }
}
