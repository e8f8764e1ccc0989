/*
 * Storage effect for adding an amount of one resource, entirely built on StorageEffect's
 * constructor.
 */
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AddAmountToStorageEffect : StorageEffect
    {
        public AddAmountToStorageEffect(ResourceType type, int amount) : base(type, amount) {}
    }
}
