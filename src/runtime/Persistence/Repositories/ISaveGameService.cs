/*
 * Switches loading from a save game on or off, publishes save status as a reactive property, and
 * loads, saves or deletes the save asynchronously.
 */
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Persistence;
using UniRx;

namespace RALVALOR.Core.Persistence
{
    public interface ISaveGameService
    {
        void EnabledLoadFromSaveGame();
        void DisableLoadFromSaveGame();
        bool ShouldLoadFromSaveGame { get; }
        IReactiveProperty<SaveGameStatus> Status { get; }
        SaveGameDto SaveGame { get; }
        UniTask LoadAsync();
        UniTask SaveAsync();
        void DeleteSaveGame();
    }
}
