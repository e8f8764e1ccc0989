/*
 * Marks storage removals; the type and amount go straight to StorageEffect, which holds them and
 * builds the description.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class RemoveAmountFromStorageEffect : StorageEffect
	{
		public RemoveAmountFromStorageEffect(ResourceType type, int amount) : base(type, amount) { }
	}
}
