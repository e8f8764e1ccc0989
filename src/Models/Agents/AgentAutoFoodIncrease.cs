/*
 * Gives an agent a chance to gain food satisfaction each time it moves, using the chance set in
 * its movement modifiers.
 */
using RALVALOR.Core.Balancings.Agents.Movement;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Agents
{
    public class AgentAutoFoodIncrease
    {
        private readonly AgentMovementModifiers _modifiers;
        private readonly Agent _agent;

        public AgentAutoFoodIncrease(AgentMovementModifiers modifiers, Agent agent)
        {
            _modifiers = modifiers;
            _agent = agent;
        }

        /// <summary>
        /// Each call rolls the chance once; on success the food need is satisfied by exactly 1,
        /// otherwise nothing changes.
        /// </summary>
        public void OnMoved()
        {
            if (_modifiers.FoodNeedSatisfactionOnMovementChance.Evaluate())
            {
                _agent.Needs.Food.Satisfy(1);
            }
        }
    }
}
