/*
 * Defines a starting choice effect that grants one perk. ToResult carries the editor-set perk type
 * from the definition into a result. Apply hands it to the inherited Effects, whose
 * StartingChoiceEffects implementation adds it through the perk service.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.AddStartingPerk
{
    [Serializable]
    [SRName("Add Starting Perk")]
    public class AddStartingPerkEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private PerkType perkType;

        public IStartingChoiceEffectResult ToResult()
        {
            return new AddStartingPerkEffectResult(perkType);
        }
    }

    public class AddStartingPerkEffectResult: StartingChoiceEffectResult
    {
        private readonly PerkType _perkType;

        public AddStartingPerkEffectResult(PerkType perkType)
        {
            _perkType = perkType;
        }

        public override void Apply()
        {
            Effects.AddPerk(_perkType);
        }

        /// <summary>
        /// The localized description gets two format arguments: the perk's localized name and its
        /// localized effect text.
        /// </summary>
        public override string Description => ToDescriptionLocaKey(this).Format(new { perk = _perkType.ToNameLocaKey().Localize(), effect = _perkType.LocalizeEffect() });
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.Instant;
    }
}
