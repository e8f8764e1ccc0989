/*
 * Each tick, averages the current fear and the base fear of all agents in the given list, stores
 * both, and raises OnChanged. Modifications lists the fear offset modifications from the agent
 * fear modifiers.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tribe.Fear
{
    public class TribeFear : ITribeFear
    {
        private readonly IList<Agent> _agents;
        [NotNull] private readonly Modifiers _modifiers;

        public TribeFear(IList<Agent> agents, Modifiers modifiers)
        {
            _agents = agents;
            _modifiers = modifiers;
        }

        public IEnumerable<Modification> Modifications =>
            _modifiers.Agent.Fear.FearOffsetModifications.FindAllWithoutRestrictions();

        public event TribeFearChangedHandler OnChanged;
        public float Fear { get; private set; }
        public float FearBase { get; private set; }

        public void Tick(Tick tick)
        {
            CalculateTribeFear();

            // The values are recalculated before notifying, so handlers see this tick's values.
            OnChanged?.Invoke();
        }

        private void CalculateTribeFear()
        {
            // Average throws on an empty sequence, so with no agents both values are set to zero.
            if (_agents.Count == 0)
            {
                Fear = 0f;
                FearBase = 0f;
                return;
            }

            Fear = _agents.Select(agent => agent.Fear.Value).Average();
            // Averages BaseValue separately from Value: base values 10 and 30 give 20, whatever
            // the agents' current fear is.
            FearBase = _agents.Select(agent => agent.Fear.BaseValue).Average();
        }
    }
}
