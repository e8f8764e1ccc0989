/*
 * Persists the single save file autosave.json through IFileSystem, converting SaveGameDto to and
 * from JSON with JsonUtility on a short-lived worker thread while the caller awaits on Unity's
 * Update loop. Saving blanks the signature, serializes, hashes the salted text that follows the
 * signature field with MD5, and splices the hex hash into the empty slot before writing a
 * temporary file and swapping it in. Loading recomputes the same hash into ActualSignature and
 * leaves the validity decision to the caller. SaveGame is the shared in-memory state both paths
 * read and replace.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Zenject;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Persistence
{
    public class FileSystemSaveGameStorage : ISaveGameStorage
    {
        /// <summary>
        /// Prepended to the hashed text, so the signature depends on this value as well as on the
        /// file content.
        /// </summary>
        private const string S = "SAVE_GAME_SIGNATURE_SALT_PLACEHOLDER";

        private readonly IFileSystem _fileSystem;
        private readonly bool _prettyFormat;
        private SaveGameDto _saveGame;

        [Inject]
        public FileSystemSaveGameStorage(IFileSystem fileSystem, bool prettyFormat)
        {
            _fileSystem = fileSystem;
            _prettyFormat = prettyFormat;
        }

        public SaveGameDto SaveGame => _saveGame ??= SaveGameDto.NewWithDefault();

        public async UniTask<bool> LoadAsync()
        {
            using var reader = _fileSystem.Reader(SaveGameFileName);
            var content = await reader.ReadToEndAsync();
            reader.Close();

            try
            {
                // Only ArgumentException is handled here; any other exception rethrown by
                // DeserializeSaveGameAsync propagates out of LoadAsync.
                await DeserializeSaveGameAsync(content);
                return true;
            }
            catch (ArgumentException e)
            {
                Logger.LogException(e, "Could not parse save game " + SaveGameFileName);
                _saveGame = SaveGameDto.NewWithDefault();
                return false;
            }
        }

        public async UniTask SaveAsync()
        {
            var tmpSaveGameFileName = SaveGameFileName + ".tmp";
            await using var writer = _fileSystem.Writer(tmpSaveGameFileName);

            // Blanked before serializing so the JSON contains the empty slot that InsertSignature
            // fills and that ComputeSignature locates with an empty signatureInContent.
            SaveGame.Signature = string.Empty;
            var content = string.Empty;

            var thread = new System.Threading.Thread(() =>
            {
                content = JsonUtility.ToJson(SaveGame, _prettyFormat);

                // For JSON ending in "signature":"","gameData":{...}} the hash input is the
                // constant followed by ,"gameData":{...}}; loading finds the written hash in the
                // same place and hashes the same tail.
                SaveGame.Signature = ComputeSignature(content, string.Empty);
                content = InsertSignature(content, SaveGame.Signature);
            })
            {
                Name = "SerializeSaveGame"
            };

            thread.Start();

            // Polled once per Update until the worker ends; SaveGame is read on that thread
            // meanwhile, so it should not be changed until SaveAsync completes.
            await UniTask.WaitUntil(
                () => thread.ThreadState == System.Threading.ThreadState.Stopped,
                PlayerLoopTiming.Update
            );

            await writer.WriteAsync(content);
            writer.Close();

            // The new content is fully written to the .tmp file before the old save is deleted and
            // the temporary file moved into its place.
            DeleteSaveGame();
            _fileSystem.Move(tmpSaveGameFileName, SaveGameFileName);
        }

        public void MarkSaveGameInvalid()
        {
            // The target name embeds the current tick count, so each invalidated save gets its own
            // file.
            _fileSystem.Move(SaveGameFileName, InvalidSaveGameFileName);
        }

        public void DeleteSaveGame()
        {
            if (SaveGameExists)
            {
                _fileSystem.Delete(SaveGameFileName);
            }

            // wait a little bit to make sure save game is really deleted
            var timesChecked = 0;
            // Checks at most 1000 times with 10 ms sleeps, blocking the calling thread for up to
            // about 10 seconds if the file stays visible.
            while (SaveGameExists && timesChecked++ < 1000)
            {
                System.Threading.Thread.Sleep(10);
            }
        }

        public async UniTask OverrideSaveGameAsync(string content)
        {
            await DeserializeSaveGameAsync(content);
        }

        private async UniTask DeserializeSaveGameAsync(string content)
        {
            Exception exception = null;
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    _saveGame = JsonUtility.FromJson<SaveGameDto>(content);
                    // Hashing with the signature just read lets ComputeSignature locate the exact
                    // "signature":"..." text in the file.
                    SaveGame.ActualSignature = ComputeSignature(content, SaveGame.Signature);
                }
                catch (Exception e)
                {
                    // kept for the caller: an exception left on this thread would end the process
                    exception = e;
                }
            })
            {
                Name = "DeserializeSaveGame"
            };

            thread.Start();

            await UniTask.WaitUntil(
                () => thread.ThreadState == System.Threading.ThreadState.Stopped,
                PlayerLoopTiming.Update
            );

            if (exception != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception).Throw();
            }
        }

        private string SignatureStart => GetSignatureStart(_prettyFormat);

        private string SignatureStartPrettyNegated => GetSignatureStart(!_prettyFormat);

        private static string SignatureEnd => "\"";

        private static string GetSignatureStart(bool pretty)
        {
            // Pretty output puts a space after the colon, giving "signature": " instead of
            // "signature":".
            return "\"signature\":" + (pretty ? " " : string.Empty) + "\"";
        }

        private string ComputeSignature(string content, string signatureInContent)
        {
            // signature comes after version and os, so need to cut that away
            var signatureStart = SignatureStart + signatureInContent + SignatureEnd;
            // Falls back to the other formatting so a file written with the opposite prettyFormat
            // setting still verifies.
            if (!content.Contains(signatureStart))
            {
                signatureStart = SignatureStartPrettyNegated + signatureInContent + SignatureEnd;
            }

            var index = content.IndexOf(signatureStart, StringComparison.InvariantCulture) + signatureStart.Length;
            var hashableContent = S + content.Substring(index);

            using var md5 = MD5.Create();

            // Encoding.ASCII turns each non-ASCII character into '?', so such characters enter the
            // hash only as '?'; the 16 MD5 bytes become 32 uppercase hex characters.
            var contentBytes = Encoding.ASCII.GetBytes(hashableContent);
            var contentHashBytes = md5.ComputeHash(contentBytes);
            var resultBuilder = new StringBuilder();
            foreach (var b in contentHashBytes)
            {
                resultBuilder.Append(b.ToString("X2"));
            }

            return resultBuilder.ToString();
        }

        public bool SaveGameExists => _fileSystem.Exists(SaveGameFileName);

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(FileSystemSaveGameStorage));
        private static string SaveGameFileName => "autosave.json";

        public string SaveGameFileIncludingPath => System.IO.Path.Combine(_fileSystem.RootPath, SaveGameFileName);
        private static string InvalidSaveGameFileName => $"autosave_invalid_{DateTime.Now.Ticks}.json";

        private string InsertSignature(string content, string signature)
        {
            // Matches only an empty signature slot, which relies on Signature having been blanked
            // before serialization.
            return content.Replace(SignatureStart + SignatureEnd, SignatureStart + signature + SignatureEnd);
        }
    }
}
