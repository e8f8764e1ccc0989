/*
 * Defines a scoring event in the yellow-green religious schism with three answers. Option one adds
 * to the yellow faith's conflict score, raises green faith fear and lowers tolerance. Option two
 * adds to the green faith's score, lowers the spiritual need of yellow faith agents and lowers
 * tolerance. Option three leaves both scores unchanged and costs influence instead, and
 * OptionThreeConditionsMet allows it only when the Center storage holds at least influenceCost.
 */
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.InnerConflicts.ReligiousSchism.YellowGreen
{
    [System.Serializable]
    public class YgSanctityOfWork : InnerConflictEventDefinition, IConflictScoringEvent
    {
        public override EventId Id => EventId.YgSanctityOfWork;
        public override InnerConflictType InnerConflictType => InnerConflictType.YgReligiousSchism;

        public override EventChainId EventChainId => EventChainId.YgSanctityOfWork;

        /// <summary>
        /// Each scoring option has its own tolerance field, so the two sides can be tuned
        /// separately; both default to 1.
        /// </summary>
        [Header("Option 1")]
        [SerializeField] private int yellowFaithScoreGain = 1;

        [SerializeField] private int greenFaithFearIncrease = 10;
        [SerializeField] private int option1ToleranceDecrease = 1;

        [Header("Option 2")]
        [SerializeField] private int greenFaithScoreGain = 1;

        [SerializeField] private int yellowFaithSpiritualNeedDecrease = 1;
        [SerializeField] private int option2ToleranceDecrease = 1;

        [Header("Option 3")]
        [SerializeField] private int influenceCost = 50;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One, EventOption.Two, EventOption.Three};

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // InnerConflictType is this event's own YgReligiousSchism value, so the score goes to
            // that conflict.
            effects.AddInnerConflictScore(InnerConflictType, FactionType.YellowFaith, yellowFaithScoreGain);
            // The change is passed as a positive amount; with the default, green faith fear rises
            // by 10.
            effects.ChangeFactionFear(FactionType.GreenFaith, greenFaithFearIncrease);
            effects.DecreaseTolerance(option1ToleranceDecrease);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddInnerConflictScore(InnerConflictType, FactionType.GreenFaith, greenFaithScoreGain);
            // Applies to the agents of the yellow faith; with the default, their spiritual need
            // drops by 1.
            effects.DecreaseNeedOfAllAgentsInFaction(NeedType.Spiritual, FactionType.YellowFaith, yellowFaithSpiritualNeedDecrease);
            effects.DecreaseTolerance(option2ToleranceDecrease);
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Uses the same value as the cost removed in option three; with the default of 50,
            // exactly 50 influence in Center passes.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
        }
    }
}
