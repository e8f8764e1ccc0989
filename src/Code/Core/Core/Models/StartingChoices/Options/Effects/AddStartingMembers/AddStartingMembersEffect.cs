/*
 * Defines a starting choice effect that raises the number of starting members. The serializable
 * definition holds the editor-set count, and ToResult copies it into a result object. The result's
 * Apply passes the count to the inherited Effects, whose StartingChoiceEffects implementation adds
 * it to the map configuration's agent count. The description fills the count into a localized
 * text.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.AddStartingMembers
{
    [Serializable]
    [SRName("Add Starting Members")]
    public class AddStartingMembersEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private int count;

        public IStartingChoiceEffectResult ToResult()
        {
            return new AddStartingMembersEffectResult(count);
        }
    }

    public class AddStartingMembersEffectResult: StartingChoiceEffectResult
    {
        private readonly int _count;

        public AddStartingMembersEffectResult(int count)
        {
            _count = count;
        }

        public override void Apply()
        {
            Effects.AddStartingMembers(_count);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { count = _count });
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.Instant;
    }
}
