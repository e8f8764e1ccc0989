/*
 * Runs a per-quadrant countdown that calls the injected spawn action once for each agent to
 * immigrate whenever it reaches zero, then restarts it. Only outpost quadrants get a batch above
 * zero, and nothing happens until the immigration is active.
 */
using System;
using RALVALOR.Core.Balancings.Quadrants;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Quadrants.Immigration
{
    public class QuadrantImmigration : IQuadrantImmigration, ITickable
    {
        private readonly QuadrantsModifiers _modifiers;
        private readonly Action _spawnAgentAction;
        private readonly QuadrantId _quadrantId;
        private bool _active;
        
        public int TicksUntilNextImmigration { get; set; }
        
        private int AgentsToImmigrate => _quadrantId.IsOutpostQuadrant() ? _modifiers.AgentsImmigratedInOutpostsPerFiveDays : 0;

        public QuadrantImmigration(QuadrantsModifiers modifiers, Action spawnAgentAction, bool active, QuadrantId quadrantId)
        {
            _modifiers = modifiers;
            _spawnAgentAction = spawnAgentAction;
            _quadrantId = quadrantId;
            _active = active;
        }
        
        public void Tick(Tick tick)
        {
            if (!_active || AgentsToImmigrate <= 0)
            {
                return;
            }

            // After a reset to 2400, the count drops one per tick down to 0, and the spawn happens
            // on the tick after that, so batches arrive every 2401 ticks.
            if (TicksUntilNextImmigration > 0)
            {
                TicksUntilNextImmigration--;
            }
            else
            {
                for (var i = 0; i < AgentsToImmigrate; i++)
                {
                    _spawnAgentAction();
                }

                SetNextTicksUntilImmigration();
            }
        }

        /// <summary>
        /// The countdown resets before activation, so a newly unlocked quadrant waits a full
        /// interval before its first batch.
        /// </summary>
        public void OnUnlocked()
        {
            SetNextTicksUntilImmigration();
            _active = true;
        }

        private void SetNextTicksUntilImmigration()
        {
            TicksUntilNextImmigration = 2400;
        }
    }
}
