/*
 * Owns the save-game DTO and file: async load that reports success, save, and overwrite with raw
 * content, plus invalidate and delete.
 */
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Persistence
{
    public interface ISaveGameStorage
    {
        SaveGameDto SaveGame { get; }
        bool SaveGameExists { get; }
        string SaveGameFileIncludingPath { get; }
        UniTask<bool> LoadAsync();
        UniTask SaveAsync();
        void MarkSaveGameInvalid();
        void DeleteSaveGame();
        UniTask OverrideSaveGameAsync(string content);
    }
}
