/*
 * Defines the one-option event for outpost number 2 in a relic quadrant. The base class registers
 * the outpost-fire placement trigger with 2 and requires relics in the context quadrant.
 */
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost2
{
    [System.Serializable]
    public class Outpost2Relics : NthOutpostWithResourceInQuadrant
    {
        public override EventId Id => EventId.Outpost2Relics;

        protected override ResourceType QuadrantResourceType => ResourceType.Relic;
        protected override int NthOutpost => 2;

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.OurFlameGrows);
            // Only the second perk is scoped, to the same context quadrant that the base class
            // checked for relics.
            effects.AddPerk(PerkType.ConqueringTheDarkness, context.QuadrantId);
        }
    }
}
