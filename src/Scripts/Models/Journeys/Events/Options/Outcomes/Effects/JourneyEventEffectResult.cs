/*
 * Base class for effect results. Subclasses supply Apply, ToDto and Description, and
 * JourneyEventOption assigns Journey and Event after creation.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public abstract class JourneyEventEffectResult : IJourneyEventEffectResult
    {
        public abstract void Apply();
        public abstract IJourneyEventEffectResultDto ToDto();
        public abstract string Description { get; }
        public IJourney Journey { get; set; }
        public IJourneyEvent Event { get; set; }

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void Restore() { }

        public virtual string ShortDescription => Description;
    }
}
