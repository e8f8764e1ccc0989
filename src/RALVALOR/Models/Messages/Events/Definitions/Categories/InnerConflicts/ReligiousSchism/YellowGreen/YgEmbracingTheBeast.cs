/*
 * Defines one scoring event in the yellow/green religious schism that has three options. Backing
 * either faith raises that faith's conflict score, puts FaithDefamed on the other faith and lowers
 * tolerance. The third option spends influence instead of taking a side, and it is only available
 * when OptionThreeConditionsMet finds enough influence. OnInnerConflictEnd clears every
 * FaithDefamed perk, whichever faith received it.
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
    public class YgEmbracingTheBeast : InnerConflictEventDefinition, IConflictScoringEvent
    {
        override public EventId Id => EventId.YgEmbracingTheBeast;
        override public EventChainId EventChainId => EventChainId.YgReligiousSchism;

        [Header("Option 1")]

        [SerializeField] private int yellowFaithScoreGain = 1;
        /// <summary>
        /// The amount subtracted from tolerance after the score and perk are applied; in Unity,
        /// serialized inspector values take the place of this default of 1.
        /// </summary>
        [SerializeField] private int option1ToleranceDecrease = 1;

        [Header("Option 2")]

        [SerializeField] private int greenFaithScoreGain = 1;
        [SerializeField] private int option2ToleranceDecrease = 1;

        [Header("Option 3")]

        [SerializeField] private int influenceCost = 50;

        override public IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two, EventOption.Three };

        override public void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.YellowFaith, yellowFaithScoreGain);
            // The defamation perk goes to the faith that was not chosen, here green, and option
            // two applies the same effects with the factions swapped.
            effects.AddPerk(PerkType.FaithDefamed, FactionType.GreenFaith);
            effects.DecreaseTolerance(option1ToleranceDecrease);
        }

        override public void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.GreenFaith, greenFaithScoreGain);
            effects.AddPerk(PerkType.FaithDefamed, FactionType.YellowFaith);
            effects.DecreaseTolerance(option2ToleranceDecrease);
        }

        override public void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Charges the same influenceCost that OptionThreeConditionsMet checks, so retuning the
            // field changes the threshold and the charge together.
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        override public bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The comparison is inclusive and reads Center quadrant storage: with the default cost
            // of 50, a stock of 50 passes and 49 fails.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }

        override public void OnInnerConflictEnd(IEventEffects eventEffects)
        {
            // Either option may have defamed either faith, so every FaithDefamed perk is removed
            // at once.
            eventEffects.RemoveAllPerks(PerkType.FaithDefamed);
        }

        override public InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;
    }
}
