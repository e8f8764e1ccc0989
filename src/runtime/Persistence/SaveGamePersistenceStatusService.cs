/*
 * Tracks whether the save game is being persisted, being restored or neither. It allows only the
 * moves from Done to Restoring, from Done to Persisting and from either back to Done, and throws
 * InvalidOperationException for any other move.
 */
using System;

// ReSharper disable once CheckNamespace
namespace RALVALOR.Core.Persistence
{
    public class SaveGamePersistenceStatusService : ISaveGamePersistenceStatusService
    {
        /// <summary>
        /// The status starts as Done, so the first call must be SetRestoring or SetPersisting.
        /// </summary>
        public SaveGamePersistenceStatus Status { get; private set; } = SaveGamePersistenceStatus.Done;

        public void SetRestoring()
        {
            if (Status != SaveGamePersistenceStatus.Done)
            {
                throw new InvalidOperationException($"Status must be {SaveGamePersistenceStatus.Done} to set to {SaveGamePersistenceStatus.Restoring}");
            }

            Status = SaveGamePersistenceStatus.Restoring;
        }

        public void SetPersisting()
        {
            if (Status != SaveGamePersistenceStatus.Done)
            {
                throw new InvalidOperationException($"Status must be {SaveGamePersistenceStatus.Done} to set to {SaveGamePersistenceStatus.Persisting}");
            }

            Status = SaveGamePersistenceStatus.Persisting;
        }

        public void SetDone()
        {
            // A move from Done to Done also throws, so each SetDone must follow exactly one
            // SetRestoring or SetPersisting.
            if (Status is not (SaveGamePersistenceStatus.Restoring or SaveGamePersistenceStatus.Persisting))
            {
                throw new InvalidOperationException($"Status must be {SaveGamePersistenceStatus.Restoring} or {SaveGamePersistenceStatus.Persisting} to set to {SaveGamePersistenceStatus.Done}");
            }

            Status = SaveGamePersistenceStatus.Done;
        }
    }
}
