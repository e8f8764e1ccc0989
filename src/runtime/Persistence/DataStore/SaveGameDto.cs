/*
 * Wraps GameData with version, OS, timestamp and signature metadata for the save file; JsonUtility
 * writes the private fields in declaration order, which places signature directly before gameData.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Persistence
{
    [System.Serializable]
    public class SaveGameDto
    {
        [SerializeField]
        private string version;
        [SerializeField]
        private string os;
        [SerializeField]
        private long timestamp;
        [SerializeField]
        private string signature;
        [SerializeField]
        private GameData gameData;

        public SaveGameDto(string version, string os, DateTime timestamp, GameData gameData, string signature)
        {
            this.version = version;
            this.os = os;
            // Stored as a long of ticks, which JsonUtility can write, unlike DateTime; Timestamp
            // rebuilds the value from those ticks with its Kind left unspecified.
            this.timestamp = timestamp.Ticks;
            this.signature = signature;
            this.gameData = gameData;
        }

        public SaveGameDto()
        {
        }

        public string Version => version;
        public string OS => os;
        public GameData GameData => gameData;
        public DateTime Timestamp => new DateTime(timestamp);

        public string Signature
        {
            get => signature;
            set => signature = value;
        }

        /// <summary>
        /// Not serialized; filled after loading with the hash recomputed from the file text so
        /// SignatureIsValid can compare it with the stored one.
        /// </summary>
        public string ActualSignature { get; set; }
        public bool SignatureIsValid => Equals(signature, ActualSignature);

        public static SaveGameDto NewWithDefault()
        {
            return new SaveGameDto(Application.version, SystemInfo.operatingSystem, DateTime.Now, new GameData(), string.Empty);
        }
    }
}
