/*
 * Drives loading and saving through ISaveGameStorage and reports the outcome in a reactive Status
 * that starts as NotReady. LoadAsync maps a missing file, a parse failure and a signature mismatch
 * all to DoesNotExist, moving the bad file aside in the last two cases, and only a verified save
 * ends as Exists. ShouldLoadFromSaveGame is a flag set by EnabledLoadFromSaveGame and cleared by
 * DisableLoadFromSaveGame; it is not read here.
 */
using System.Diagnostics;
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Util.Logging;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Persistence
{
    public class SaveGameService : ISaveGameService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(SaveGameService));

        private readonly ISaveGameStorage _saveGameStorage;

        [Inject]
        public SaveGameService(ISaveGameStorage saveGameStorage)
        {
            _saveGameStorage = saveGameStorage;
            Status = new ReactiveProperty<SaveGameStatus>(SaveGameStatus.NotReady);
        }

        public void EnabledLoadFromSaveGame()
        {
            ShouldLoadFromSaveGame = true;
        }

        public void DisableLoadFromSaveGame()
        {
            ShouldLoadFromSaveGame = false;
        }

        public bool ShouldLoadFromSaveGame { get; private set; }

        public IReactiveProperty<SaveGameStatus> Status { get; }

        public SaveGameDto SaveGame => _saveGameStorage.SaveGame;

        public async UniTask LoadAsync()
        {
            // Reset first so observers see NotReady while the file is read, followed by a single
            // final value.
            Status.Value = SaveGameStatus.NotReady;
            if (!_saveGameStorage.SaveGameExists)
            {
                Status.Value = SaveGameStatus.DoesNotExist;
                return;
            }

            var stopwatch = Stopwatch.StartNew();

            if (await _saveGameStorage.LoadAsync() == false)
            {
                Status.Value = SaveGameStatus.DoesNotExist;
                _saveGameStorage.MarkSaveGameInvalid();
                return;
            }

            // The file parsed but its stored hash differs from the recomputed one, so it is
            // renamed away and treated as if no save existed.
            if (!SaveGame.SignatureIsValid)
            {
                Logger.LogWarning(
                    $"Save game signature is invalid: {SaveGame.Signature} vs {SaveGame.ActualSignature}"
                );
                _saveGameStorage.MarkSaveGameInvalid();
                Status.Value = SaveGameStatus.DoesNotExist;
                return;
            }

            Status.Value = SaveGameStatus.Exists;

            stopwatch.Stop();
            Logger.LogDebug($"Loaded save game from {_saveGameStorage.SaveGame.Timestamp} ({_saveGameStorage.SaveGame.Version}, {_saveGameStorage.SaveGame.OS}) in {stopwatch.ElapsedMilliseconds}ms");
        }

        public async UniTask SaveAsync()
        {
            var stopwatch = Stopwatch.StartNew();

            await _saveGameStorage.SaveAsync();

            stopwatch.Stop();
            Logger.LogDebug($"Saved save game from {_saveGameStorage.SaveGame.Timestamp} ({_saveGameStorage.SaveGame.Version}, {_saveGameStorage.SaveGame.OS}) in {stopwatch.ElapsedMilliseconds}ms");
            // Status follows whether the file exists afterwards rather than assuming the save
            // succeeded.
            Status.Value = _saveGameStorage.SaveGameExists ? SaveGameStatus.Exists : SaveGameStatus.DoesNotExist;
        }

        public void DeleteSaveGame()
        {
            _saveGameStorage.DeleteSaveGame();
            // Read back from storage, since DeleteSaveGame stops waiting after its retry limit and
            // the file may still be present.
            Status.Value = _saveGameStorage.SaveGameExists ? SaveGameStatus.Exists : SaveGameStatus.DoesNotExist;
        }
    }
}
