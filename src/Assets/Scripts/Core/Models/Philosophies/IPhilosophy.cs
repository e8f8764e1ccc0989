/*
 * One philosophy within a quadrant, tied to its faction and definition. Sentiment and its change
 * amount are both settable, alongside a MaxSentiment and a change interval in ticks.
 * Effect-strength modifications are exposed separately for the normal case and for negative
 * tolerance, and IsInDominantAxis is a settable flag.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Philosophies.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Philosophies
{
    public interface IPhilosophy : IModifiable
    {
        PhilosophyType Type { get; }
        IPhilosophicalFaction Faction { get; }
        IPhilosophyDefinition Definition { get; }

        float Sentiment { get; set; }
        float MaxSentiment { get; }
        float SentimentChange { get; set; }
        int SentimentChangeIntervalInTicks { get; }

        QuadrantId QuadrantId { get; }

        IEnumerable<Modification> EffectStrengthModifications { get; }
        bool IsInDominantAxis { get; set; }
        IEnumerable<Modification> NegativeToleranceEffectStrengthModifications { get; }
    }
}
