/*
 * Exposes whether save-game persistence is restoring, persisting or done.
 */
namespace RALVALOR.Core.Persistence
{
    public interface ISaveGamePersistenceStatusService
    {
        SaveGamePersistenceStatus Status { get; }
    }


    public enum SaveGamePersistenceStatus
    {
        Restoring,
        Persisting,
        Done
    }
}
