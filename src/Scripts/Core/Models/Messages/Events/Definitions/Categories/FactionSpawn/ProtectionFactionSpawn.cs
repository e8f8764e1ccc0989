/*
 * Activates the protection faction once three conditions hold: the game has reached act three, the
 * faction's theoretical strength has reached the serialized threshold, and the colony has enough
 * agents. The only option performs the activation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.FactionSpawn
{
    [Serializable]
    public class ProtectionFactionSpawn : WeightedEventDefinition
    {
        [Header("Conditions")] 
        [SerializeField] private int factionStrength = 250;
        [SerializeField] private int minimumAgents = 3;

        public override EventId Id => EventId.ProtectionFactionSpawn;
        public override EventType Type => EventType.Regular;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };
        public override EventChainId EventChainId => EventChainId.FactionSpawn;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Conditions are evaluated left to right and stop at the first false one. None of them
            // stores anything in the context.
            return environment.CurrentAct >= Acts.ActId.Three
                   && environment.GetTheoreticalFactionStrength(FactionType.Protection) >= factionStrength 
                   && environment.Agents.Count() >= minimumAgents;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment, 
            IMessageContext context, 
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.ActivateFaction(FactionType.Protection);
        }
    }
}
