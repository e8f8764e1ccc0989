/*
 * Defines a scoring event in the yellow/green schism. Choosing a faith raises its conflict score,
 * adds fear to the opposing faith and gives that faith MarkOfFaith, while option three spends
 * influence instead. Each faith has its own fear field, so the penalty can be tuned separately for
 * each side. When the inner conflict ends, every MarkOfFaith perk is removed.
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
    public class YgMarksOfShame : InnerConflictEventDefinition, IConflictScoringEvent
    {
        override public EventId Id => EventId.YgMarksOfShame;
        override public EventChainId EventChainId => EventChainId.YgMarksOfShame;

        [Header("Option 1")]

        [SerializeField] private int yellowFaithScoreGain = 1;
        /// <summary>
        /// Passed unchanged to ChangeFactionFear as the change amount: at the default of 10, the
        /// green faith's fear rises by 10 when option one is taken.
        /// </summary>
        [SerializeField] private int greenFaithFearIncrease = 10;

        [Header("Option 2")]

        [SerializeField] private int greenFaithScoreGain = 1;
        [SerializeField] private int yellowFaithFearIncrease = 10;

        [Header("Option 3")]

        [SerializeField] private int influenceCost = 50;

        override public IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two, EventOption.Three };

        override public void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.YellowFaith, yellowFaithScoreGain);
            // Fear and the mark both land on the faith that lost the choice, and option two
            // mirrors this with the factions swapped.
            effects.ChangeFactionFear(FactionType.GreenFaith, greenFaithFearIncrease);
            effects.AddPerk(PerkType.MarkOfFaith, FactionType.GreenFaith);
        }

        override public void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.GreenFaith, greenFaithScoreGain);
            effects.ChangeFactionFear(FactionType.YellowFaith, yellowFaithFearIncrease);
            effects.AddPerk(PerkType.MarkOfFaith, FactionType.YellowFaith);
        }

        override public void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Charges the influenceCost that OptionThreeConditionsMet requires.
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        override public bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The check is inclusive against the Center quadrant: at the default cost of 50, a
            // stock of exactly 50 qualifies.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }

        override public void OnInnerConflictEnd(IEventEffects eventEffects)
        {
            // Clears MarkOfFaith from both faiths, since either option could have applied it.
            eventEffects.RemoveAllPerks(PerkType.MarkOfFaith);
        }

        override public InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
    }
}
