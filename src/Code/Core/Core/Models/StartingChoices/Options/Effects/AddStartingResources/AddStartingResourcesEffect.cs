/*
 * Defines a starting choice effect that adds resources to the starting stock. ToResult turns the
 * editor-set list of type and amount entries into a dictionary for the result, and the result's
 * Apply passes that dictionary to the inherited Effects. In StartingChoiceEffects, each amount is
 * added to the configured starting amount of its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.AddStartingResources
{
    [Serializable]
    [SRName("Add Starting Resources")]
    public class AddStartingResourcesEffect: IStartingChoiceEffectDefinition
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
            // ToDictionary throws an ArgumentException if two entries share a resource type, so
            // each type may appear only once in the list.
            return new AddStartingResourcesEffectResult(resources.ToDictionary(
                resource => resource.type,
                resource => resource.amount
            ));
        }
    }

    public class AddStartingResourcesEffectResult: StartingChoiceEffectResult
    {
        private readonly IDictionary<ResourceType, int> _resources;

        public AddStartingResourcesEffectResult(IDictionary<ResourceType, int> resources)
        {
            _resources = resources;
        }

        public override void Apply()
        {
            Effects.AddStartingResources(_resources);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { resources = _resources.Localize() });
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.Instant;
    }
}
