/*
 * A tickable pair of philosophies, upper and lower, with a combined absolute sentiment.
 * Deconstruct allows the syntax var (upper, lower) = axis, and SetDominantAxis marks the axis as
 * dominant or not.
 */
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Philosophies
{
    public interface IPhilosophyAxis : ITickable
    {
        void Deconstruct(
            out IPhilosophy upper,
            out IPhilosophy lower
        );
        IPhilosophy Upper { get; }
        IPhilosophy Lower { get; }
        float AbsoluteSentiment { get; }
        void SetDominantAxis(bool isDominantAxis);
    }
}
