/*
 * Persists and restores save-game state; Restore reports its outcome as a bool.
 */
namespace RALVALOR.Core.Persistence
{
    public interface ISaveGamePersistenceService
    {
        void Persist();
        bool Restore();
    }
}
