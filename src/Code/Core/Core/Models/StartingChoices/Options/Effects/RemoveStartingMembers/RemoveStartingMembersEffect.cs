/*
 * Defines a starting choice effect that lowers the number of starting members. The editor-set
 * count goes into a result whose Apply calls the inherited Effects. StartingChoiceEffects
 * subtracts the count from the agent count and clamps the result to at least 1 with a warning, so
 * with 3 members and a count of 5 the game starts with 1.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.RemoveStartingMembers
{
    [Serializable]
    [SRName("Remove Starting Members")]
    public class RemoveStartingMembersEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private int count;

        public IStartingChoiceEffectResult ToResult()
        {
            return new RemoveStartingMembersEffectResult(count);
        }
    }

    public class RemoveStartingMembersEffectResult: StartingChoiceEffectResult
    {
        private readonly int _count;

        public RemoveStartingMembersEffectResult(int count)
        {
            _count = count;
        }

        public override void Apply()
        {
            Effects.RemoveStartingMembers(_count);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { count = _count });
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.Instant;
    }
}
