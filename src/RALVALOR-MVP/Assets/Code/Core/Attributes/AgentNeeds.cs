/*
 * Holds an agent's four needs and offers lookup by type, iteration over the enabled ones, their
 * mean value and a DTO snapshot. Needs are either built from balancing data, per-need modifiers
 * and a shared modification context, or passed in ready-made.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RALVALOR.Core.Balancings.Agents.Needs;
    using RALVALOR.Core.Modifications;

    public class AgentNeeds
    {
        public INeed Food { get; }
        public INeed Sleep { get; }
        public INeed Social { get; }
        public INeed Spiritual { get; }

        /// <summary>
        /// Each need gets the matching slice of balancing and modifiers, while all four share one
        /// modificationsContext.
        /// </summary>
        public AgentNeeds(AgentNeedsBalancing balancing, AgentNeedsModifiers modifiers, ModificationsContext modificationsContext)
        {
            Food = new Need(NeedType.Food, balancing.Food, modifiers.Food, modificationsContext);
            Sleep = new Need(NeedType.Sleep, balancing.Sleep, modifiers.Sleep, modificationsContext);
            Social = new Need(NeedType.Social, balancing.Social, modifiers.Social, modificationsContext);
            Spiritual = new Need(NeedType.Spiritual, balancing.Spiritual, modifiers.Spiritual, modificationsContext);
        }

        public AgentNeeds(INeed food, INeed sleep, INeed social, INeed spiritual)
        {
            Food = food;
            Sleep = sleep;
            Social = social;
            Spiritual = spiritual;
        }

        /// <summary>
        /// Any value outside the four defined cases, such as a cast integer, throws.
        /// </summary>
        public INeed ByType(NeedType needType)
        {
            return needType switch
            {
                NeedType.Sleep => Sleep,
                NeedType.Food => Food,
                NeedType.Social => Social,
                NeedType.Spiritual => Spiritual,
                _ => throw new ArgumentOutOfRangeException(nameof(needType), needType, "Need type is not defined")
            };
        }

        /// <summary>
        /// Yields lazily in the order sleep, food, social, spiritual; nothing is cached, so each
        /// enumeration rereads Enabled.
        /// </summary>
        public IEnumerable<INeed> GetEnabledNeeds()
        {
            if(Sleep.Enabled)
                yield return Sleep;
            
            if(Food.Enabled)
                yield return Food;
            
            if(Social.Enabled)
                yield return Social;
            
            if(Spiritual.Enabled)
                yield return Spiritual;
        }

        public int EnabledNeeds => GetEnabledNeeds().Count();

        /// <summary>
        /// The zero check matters because LINQ Average throws on an empty sequence; enabled values
        /// 40 and 60 give 50.
        /// </summary>
        public float Average => EnabledNeeds == 0 ? 0f : (float)GetEnabledNeeds().Average(need => need.Value);

        /// <summary>
        /// Includes all four needs, disabled ones too.
        /// </summary>
        public AgentNeedsDto ToDto()
        {
            return new AgentNeedsDto(Food.ToDto(), Sleep.ToDto(), Social.ToDto(), Spiritual.ToDto());
        }
    }
}
