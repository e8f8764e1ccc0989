/*
 * A serializable snapshot of a tier's id and unlocked flag. The private SerializeField fields let
 * Unity fill them, while code reads them only through properties.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tiers
{
    [Serializable]
    public class TierDto : IDto<TierId>
    {
        [SerializeField]
        private bool isUnlocked;

        [SerializeField]
        private TierId id;

        public TierDto()
        {
        }

        public TierDto(TierId id, bool isUnlocked)
        {
            this.id = id;
            this.isUnlocked = isUnlocked;
        }

        public bool IsUnlocked => isUnlocked;

        public TierId Id => id;
    }
}
