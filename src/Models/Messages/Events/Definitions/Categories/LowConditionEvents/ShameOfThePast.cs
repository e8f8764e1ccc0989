/*
 * Defines a weighted event that can fire in an early-hours window with sunlight, once the colony
 * is old and large enough and its fire radius exceeds a threshold. ConditionsFulfilled picks a
 * random agent for the message. Option one does nothing, while option two trades stability for
 * Green spiritual progress and spawns one new agent away from the fire.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LowConditionEvents
{
    [System.Serializable]
    public class ShameOfThePast : WeightedEventDefinition
    {
        [Header("Conditions")] 
        [SerializeField] private int fireRadius;
        /// <summary>
        /// Together with hourOfDayMax, this forms an inclusive window: with the defaults, hours 5,
        /// 6 and 7 pass.
        /// </summary>
        [SerializeField] private int hourOfDayMin = 5;
        [SerializeField] private int hourOfDayMax = 7;
        [SerializeField] private int minimumTicks = 2400;
        [SerializeField] private int minimumAgents = 2;

        [Header("Options")] 
        [SerializeField] private int spiritualPointsAmount = 1;
        [SerializeField] private int stabilityDecrease = 1;
        [SerializeField] private int distanceOfSpawnPointFromTheFire = 20;

        public override EventId Id => EventId.ShameOfThePast;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.ShameOfThePast;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            if (environment.TimeInTicks >= minimumTicks && environment.NumberOfAgents >= minimumAgents &&
                environment.TimeInTicks >= minimumTicks &&
                environment.FireRadius > fireRadius &&
                environment.Hour >= hourOfDayMin &&
                environment.Hour <= hourOfDayMax &&
                environment.Sunlight > 0)
            {
                // The random agent is chosen only after all the checks have passed.
                context.Agent = environment.Agents.TakeRandomOne();

                return true;
            }

            return false;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.IncrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType.Green, spiritualPointsAmount);
            effects.DecreaseStability(stabilityDecrease);
            // Spawns a single agent at distanceOfSpawnPointFromTheFire from the fire.
            effects.SpawnAgents(1, distanceOfSpawnPointFromTheFire);
        }
    }
}
