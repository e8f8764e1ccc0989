/*
 * Defines effect results that act through journey modifiers rather than by changing journey state
 * directly. Subclasses supply the modification, the modifier sets it touches and the display text.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public interface IModifierJourneyEventEffectResult : IJourneyEventEffectResultWithoutLoca, IJourneyEventEffectResultTextOnly
    {
        void ApplyModification(JourneyModifiers modifiers);
        IEnumerable<IModifications> GetModifications(JourneyModifiers modifiers);
        string Text { get; }
    }

    public abstract class ModifierJourneyEventEffectResult : JourneyEventEffectResult, IModifierJourneyEventEffectResult
    {
        public abstract void ApplyModification(JourneyModifiers modifiers);
        public abstract IEnumerable<IModifications> GetModifications(JourneyModifiers modifiers);
        public abstract string Text { get; }

        protected ModifierJourneyEventEffectResult()
        {
        }

        /// <summary>
        /// Apply and Restore both register the modification on the journey's own modifiers, so
        /// restoring a result repeats exactly what applying it did.
        /// </summary>
        public override void Apply() => ApplyModification(Journey.Modifiers);
        public override void Restore() => ApplyModification(Journey.Modifiers);
    }
}
