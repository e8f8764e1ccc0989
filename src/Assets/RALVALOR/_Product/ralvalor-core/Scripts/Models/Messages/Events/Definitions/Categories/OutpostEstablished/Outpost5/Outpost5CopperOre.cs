/*
 * Defines the outpost event with number 5 for copper ore. The trigger and the quadrant resource
 * check come from the base class, so this class only supplies the id, the resource, the number and
 * the option's effects.
 */
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost5
{
    [System.Serializable]
    public class Outpost5CopperOre : NthOutpostWithResourceInQuadrant
    {
        public override EventId Id => EventId.Outpost5CopperOre;

        protected override ResourceType QuadrantResourceType => ResourceType.CopperOre;
        protected override int NthOutpost => 5;

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.OurFlameGrows);
            // This is scoped by context.QuadrantId, which the base class's ConditionsFulfilled
            // also reads. So the perk lands on the quadrant that was checked for copper ore.
            effects.AddPerk(PerkType.ConqueringTheDarkness, context.QuadrantId);
        }
    }
}
