/*
 * Defines a scoring event in the yellow/green schism, filed under its own event chain id instead
 * of the schism chain that its sibling events use. Backing yellow scores for yellow, adds
 * SmallerMeals with no faction target and gives SunkenSpirit to green. Backing green scores for
 * green, lowers every agent's sleep need and gives SunkenSpirit to yellow. The third option pays
 * influence to stay out, and OnInnerConflictEnd removes both kinds of perk.
 */
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;
using RALVALOR.Core.Models.InnerConflict;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.InnerConflicts.ReligiousSchism.YellowGreen
{
    [System.Serializable]
    public class YgJustEnoughAndNoMore : InnerConflictEventDefinition, IConflictScoringEvent
    {
        override public EventId Id => EventId.YgJustEnoughAndNoMore;
        override public EventChainId EventChainId => EventChainId.YgJustEnoughAndNoMore;

        [Header("Option 1")]

        [SerializeField] private int yellowFaithScoreGain = 1;

        [Header("Option 2")]

        [SerializeField] private int greenFaithScoreGain = 1;
        /// <summary>
        /// Passed to DecreaseNeedOfAllAgents, so it affects every agent, not one faction.
        /// </summary>
        [SerializeField] private int sleepNeedDecrease = 1;

        [Header("Option 3")]

        [SerializeField] private int influenceCost = 50;

        override public IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two, EventOption.Three };

        override public void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.YellowFaith, yellowFaithScoreGain);
            // SmallerMeals names no faction, unlike SunkenSpirit on the next line, which targets
            // only the green faith.
            effects.AddPerk(PerkType.SmallerMeals);
            effects.AddPerk(PerkType.SunkenSpirit, FactionType.GreenFaith);
        }

        override public void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.GreenFaith, greenFaithScoreGain);
            effects.DecreaseNeedOfAllAgents(NeedType.Sleep, sleepNeedDecrease);
            effects.AddPerk(PerkType.SunkenSpirit, FactionType.YellowFaith);
        }

        override public void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Deducts the same influenceCost that the condition below checks.
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        override public bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Reads the Center quadrant's stock and uses >=, so 50 stored still qualifies at the
            // default cost of 50.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }

        override public void OnInnerConflictEnd(IEventEffects eventEffects)
        {
            // Both removals run because either option may have left perks behind; SunkenSpirit is
            // cleared from both faiths in one call.
            eventEffects.RemoveAllPerks(PerkType.SmallerMeals);
            eventEffects.RemoveAllPerks(PerkType.SunkenSpirit);
        }

        override public InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
    }
}
