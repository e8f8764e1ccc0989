/*
 * Defines the outpost event with number 3 for copper ore. The base class passes 3 to the
 * outpost-fire placement trigger and accepts only when the context quadrant holds copper ore.
 */
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost3
{
    [System.Serializable]
    public class Outpost3CopperOre : NthOutpostWithResourceInQuadrant
    {
        public override EventId Id => EventId.Outpost3CopperOre;

        protected override ResourceType QuadrantResourceType => ResourceType.CopperOre;
        protected override int NthOutpost => 3;

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.OurFlameGrows);
            // The first perk has no scope, and this one is tied to the triggering quadrant. These
            // are the same two perks the other outpost events grant.
            effects.AddPerk(PerkType.ConqueringTheDarkness, context.QuadrantId);
        }
    }
}
