/*
 * Defines a starting choice effect that takes resources away from the starting stock. ToResult
 * turns the editor-set type and amount entries into a dictionary. The result passes this
 * dictionary unchanged to the inherited Effects, whose StartingChoiceEffects implementation
 * subtracts each amount from the configured starting amount. For display, the result keeps a
 * negated copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.RemoveStartingResources
{
    [Serializable]
    [SRName("Remove Starting Resources")]
    public class RemoveStartingResourcesEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private List<StartingResourceEntry> resources;

        [Serializable]
        public struct StartingResourceEntry
        {
            public ResourceType type;
            public int amount;
        }

        public IStartingChoiceEffectResult ToResult()
        {
            // Duplicate resource types in the list make ToDictionary throw an ArgumentException.
            return new RemoveStartingResourcesEffectResult(resources.ToDictionary(
                resource => resource.type,
                resource => resource.amount
            ));
        }
    }

    public class RemoveStartingResourcesEffectResult: StartingChoiceEffectResult
    {
        private readonly IDictionary<ResourceType, int> _resources;
        private readonly IDictionary<ResourceType, int> _resourcesForLocalization;

        public RemoveStartingResourcesEffectResult(IDictionary<ResourceType, int> resources)
        {
            _resources = resources;
            // A separate negated dictionary lets the description show removals as negative amounts
            // while Apply still receives the positive ones: an entry of 5 for a type is removed as
            // 5 and shown as -5.
            _resourcesForLocalization = new Dictionary<ResourceType, int>();
            foreach ((ResourceType type, int amount) in _resources)
            {
                _resourcesForLocalization.Add(type, -1 * amount);
            }
        }


        public override void Apply()
        {
            Effects.RemoveStartingResources(_resources);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { resources = _resourcesForLocalization.Localize() });
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.Instant;
    }
}
