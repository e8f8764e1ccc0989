/*
 * Abstract base for one philosophy's effects: Apply registers the philosophy's modifiers for a
 * quadrant, and GetModifications returns the modification collections those effects are held in,
 * so they can be notified when sentiment changes.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Philosophies.Definitions
{
  [Serializable]
  public abstract class PhilosophyDefinition : IPhilosophyDefinition
  {
    public abstract PhilosophyType Type { get; }

    public abstract void Apply(
      Modifiers modifiers, Func<float> relativeSentiment, Func<float> effectMultiplier, QuadrantId quadrantId);

    public abstract IEnumerable<IModifications> GetModifications(Modifiers modifiers, QuadrantId quadrantId);
  }
}
