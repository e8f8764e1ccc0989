/*
 * Defines the outpost event with number 6 for copper ore. The base class reports 6 to
 * OnBuildingPlaced for outpost fires and checks the context quadrant for copper ore before the
 * single option applies.
 */
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost6
{
    [System.Serializable]
    public class Outpost6CopperOre : NthOutpostWithResourceInQuadrant
    {
        public override EventId Id => EventId.Outpost6CopperOre;

        protected override ResourceType QuadrantResourceType => ResourceType.CopperOre;
        protected override int NthOutpost => 6;

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.OurFlameGrows);
            // These effects are the same as in the other outpost subclasses. Only the id, the
            // resource and the number set the events apart.
            effects.AddPerk(PerkType.ConqueringTheDarkness, context.QuadrantId);
        }
    }
}
