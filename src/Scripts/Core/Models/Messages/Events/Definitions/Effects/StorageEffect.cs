/*
 * Holds a list of resource and amount pairs and builds the description from the whole list through
 * its Localize extension. The constructor adds the first pair, and AddAmount appends more. Two
 * amounts of the same resource stay separate entries rather than being merged.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public abstract class StorageEffect : IEventEffect
	{
		private readonly IList<Tuple<ResourceType, int>> _amounts = new List<Tuple<ResourceType, int>>();

		protected StorageEffect(ResourceType type, int amount)
		{
			AddAmount(type, amount);
		}

		public void AddAmount(ResourceType type, int amount)
		{
			_amounts.Add(Tuple.Create(type, amount));
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_amounts.Localize());
	}
}
