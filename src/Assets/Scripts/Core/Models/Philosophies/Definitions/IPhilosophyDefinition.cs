/*
 * Defines one philosophy's effects per quadrant. Apply writes them into Modifiers and takes
 * relative sentiment and the effect multiplier as functions, so their current values are read when
 * called. GetModifications lists the effects for a given quadrant.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Philosophies.Definitions
{
    public interface IPhilosophyDefinition
    {
        PhilosophyType Type { get; }
        void Apply(Modifiers modifiers, Func<float> relativeSentiment, Func<float> effectMultiplier, QuadrantId quadrantId);

        IEnumerable<IModifications> GetModifications(Modifiers modifiers, QuadrantId quadrantId);
    }
}
