/*
 * Each tick, averages every agent's discontent and its sleep, food, social and spiritual needs
 * over the shared agent list, caches the results, and then raises OnChanged. Readers get the
 * cached averages from the last tick. Which needs count as enabled is decided live by the agent
 * need modifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Tribe.Discontent
{
    public class TribeDiscontent : ITribeDiscontent
    {
        private readonly IList<Agent> _agents;
        [NotNull] private readonly Modifiers _modifiers;

        private float _sleepNeed;
        private float _foodNeed;
        private float _socialNeed;
        private float _spiritualNeed;

        public TribeDiscontent(IList<Agent> agents, Modifiers modifiers)
        {
            _agents = agents;
            _modifiers = modifiers;
        }

        /// <summary>
        /// Lists the unrestricted modifications of the agent discontent modifiers, read fresh on
        /// each access.
        /// </summary>
        public IEnumerable<Modification> Modifications => _modifiers.Agent.Discontent.Modifications.FindAllWithoutRestrictions();

        public event TribeDiscontentChangedHandler OnChanged;
        public float Discontent { get; private set; }

        public IEnumerable<NeedType> GetEnabledNeeds()
        {
            // The query is lazy, so disabled needs are filtered with the modifier state that holds
            // when it is enumerated, not when it was returned.
            return Enums.GetValues<NeedType>().Where(needType => !IsNeedDisabled(needType));
        }

        /// <summary>
        /// Returns the average cached by the last tick, which is 0 before any tick; a NeedType
        /// without a case throws.
        /// </summary>
        public float GetNeedValue(NeedType needType) => needType switch
        {
            NeedType.Sleep => _sleepNeed,
            NeedType.Food => _foodNeed,
            NeedType.Social => _socialNeed,
            NeedType.Spiritual => _spiritualNeed,
            _ => throw new ArgumentOutOfRangeException(nameof(needType), needType, null)
        };

        private bool IsNeedDisabled(NeedType needType) => _modifiers.Agent.Needs.IsNeedDisabled(needType);

        public void Tick(Tick tick)
        {
            // The values are recalculated before the event fires so handlers read this tick's
            // averages.
            CalculateDiscontent();

            OnChanged?.Invoke();
        }

        private void CalculateDiscontent()
        {
            // Average throws on an empty sequence, so an empty agent list resets every cached
            // value to zero instead.
            if (_agents.Count == 0)
            {
                Discontent = 0f;
                _sleepNeed = 0f;
                _foodNeed = 0f;
                _socialNeed = 0f;
                _spiritualNeed = 0f;
                return;
            }

            // Plain mean over agents: discontent values 0.2, 0.4 and 0.9 give 0.5.
            Discontent = _agents.Select(agent => agent.Discontent.Value).Average();
            _sleepNeed = (float)_agents.Select(agent => agent.Needs.Sleep.Value).Average();
            _foodNeed = (float)_agents.Select(agent => agent.Needs.Food.Value).Average();
            _socialNeed = (float)_agents.Select(agent => agent.Needs.Social.Value).Average();
            _spiritualNeed = (float)_agents.Select(agent => agent.Needs.Spiritual.Value).Average();
        }

        /// <summary>
        /// Same filter as GetEnabledNeeds, counted: with four need types and one disabled, this is
        /// 3.
        /// </summary>
        public int EnabledNeeds => Enums.GetValues<NeedType>()
            .Count(need => !IsNeedDisabled(need));
    }
}
