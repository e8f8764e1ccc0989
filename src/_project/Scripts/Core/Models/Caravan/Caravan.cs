/*
 * Holds the shared state of a moving caravan: its position, current movement, behaviour step,
 * status, storage, torch and ox. The agent list, destination and movement controls are left to
 * subclasses. Move places the caravan at a movement's target and records that movement.
 * TickMovement then counts the movement down once per call and drops it once it is over. State
 * changes are published through events so observers can follow them. Once the status is
 * Disappearing, Tick counts ticks and destroys the caravan when the balancing's wait is reached.
 * Destroy only raises OnDestroyed, so owners can drop the caravan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Caravan
{
    public abstract class Caravan : ICaravan
    {
        private BehaviourStep _currentBehaviourStep;
        private CaravanStatus _status;
        
        private readonly Balancings.Caravans.CaravanBalancing _balancing;
        private readonly Balancings.Caravans.CaravanModifiers _modifiers;
        
        /// <summary>
        /// Counts only ticks spent in Disappearing status; it starts at zero and nothing here
        /// resets it.
        /// </summary>
        private int _ticksSinceArrival;
        
        public abstract CaravanType Type { get; }
        
        public abstract event CaravanAgentsChangedHandler OnCaravanAgentsChanged;
        
        public abstract IReadOnlyList<Agent> Agents { get; }
        public abstract QuadrantId Destination { get; }
        public abstract int ExploreRadius { get; }
        public abstract float MovementTimeMultiplier { get; }

        public abstract void PrepareToMove();
        public abstract void StopMoving();
        public abstract void StartMoving();
        
        public event MovedHandler OnMoved;
        public event CurrentMovementChangedHandler OnCurrentMovementChanged;
        public event BehaviourStepChangedHandler OnBehaviourStepChanged;
        public event CaravanArrivedAtDestinationHandler OnArrivedAtDestination;
        public event OnStatusChangedHandler OnStatusChanged;
        public event CaravanDestroyedHandler OnDestroyed;
        
        public int Id { get; }
        public Position CurrentPosition { get; private set; }
        public Movement? CurrentMovement { get; private set; }
        public QuadrantId QuadrantId { get; }

        /// <summary>
        /// Handlers added here are discarded, so they are never invoked; together with
        /// IsAssignedToQuadrant returning false, a caravan is not treated as belonging to a
        /// quadrant.
        /// </summary>
        public event CurrentQuadrantChangedHandler OnCurrentQuadrantChanged
        {
            add { }
            remove { }
        }
        
        public bool IsAssignedToQuadrant => false;

        public BehaviourStep CurrentBehaviourStep
        {
            get => _currentBehaviourStep;
            set
            {
                // Assigning the step already held raises no event, so listeners see only real
                // changes.
                if (value == _currentBehaviourStep) return;

                _currentBehaviourStep = value;
                OnBehaviourStepChanged?.Invoke();
            }
        }

        public IResourceStorage ResourceStorage { get; }
        public Ox Ox { get; }
        public IContextualizedBehaviour Behaviour { get; private set; }

        public float GetTileSpecificMovementTimeMultiplier(ITile tile) => 1.0f;
        public float ExploreTimeMultiplier => 0.0f;

        public CaravanStatus Status
        {
            get => _status;
            // Unlike CurrentBehaviourStep, every assignment raises OnStatusChanged, even when the
            // value is the same.
            set
            {
                _status = value;
                OnStatusChanged?.Invoke(this, value);
            }
        }

        public ITorch Torch { get; }

        protected Caravan(
            int id,
            QuadrantId startQuadrant,
            Position startPosition,
            Movement? currentMovement,
            IResourceStorage resourceStorage,
            ITorch torch,
            Ox ox,
            Balancings.Caravans.CaravanBalancing balancing,
            Balancings.Caravans.CaravanModifiers modifiers
        )
        {
            Id = id;
            QuadrantId = startQuadrant;
            ResourceStorage = resourceStorage;
            CurrentPosition = startPosition;
            CurrentMovement = currentMovement;
            Torch = torch;
            Ox = ox;

            // Every caravan starts in Preparing; the factory applies a saved status only after
            // construction.
            _status = CaravanStatus.Preparing;
            
            _balancing = balancing;
            _modifiers = modifiers;
        }
        
        /// <summary>
        /// The position jumps to the movement's target at once; the movement's remaining duration
        /// is then counted down by TickMovement.
        /// </summary>
        public void Move(Movement movement)
        {
            CurrentPosition = movement.To;
            CurrentMovement = movement;
            
            OnMoved?.Invoke(movement);
        }

        public void TickMovement()
        {
            // Order matters: the decremented movement is announced first and cleared only
            // afterwards, so listeners still receive the final step whose IsOver is true before
            // CurrentMovement becomes null. With no movement, nothing is raised.
            CurrentMovement = CurrentMovement?.DecrementDurationLeft();
            
            if (CurrentMovement != null)
                OnCurrentMovementChanged?.Invoke(CurrentMovement.Value);
            
            if (CurrentMovement?.IsOver == true) CurrentMovement = null;
        }

        public bool CanMoveTo(Position position) => true;

        public void InitializeBehaviour(IContextualizedBehaviour behaviour) => Behaviour = behaviour;

        protected void SignalArrival() => OnArrivedAtDestination?.Invoke(this);

        public void Destroy() => OnDestroyed?.Invoke(this);

        /// <summary>
        /// Lets a subclass drop an agent off in another quadrant: the agent stops following, is
        /// moved to newQuadrantId and is shown again. Throws ArgumentException for an agent that is
        /// not in Agents.
        /// </summary>
        protected void Leave(Agent agent, QuadrantId newQuadrantId)
        {
            if (!Agents.Contains(agent))
            {
                throw new ArgumentException("Agent is not in the caravan");
            }

            agent.CaravanToFollow = null;
            agent.QuadrantId = newQuadrantId;
            agent.Visibility.Show();
        }

        /// <summary>
        /// Compares positions only, so any agent standing on the caravan's position counts, whether
        /// or not it follows the caravan.
        /// </summary>
        public bool AgentIsOnCaravan(Agent agent) => agent.CurrentPosition.Equals(CurrentPosition);
        
        public void Tick(Tick tick)
        {
            // Every other status ignores the tick, so the countdown runs only while disappearing.
            // Example: with TicksBeforeDisappearingUponArrival at 3, ticks one and two raise the
            // counter to 1 and 2 and return; tick three raises it to 3, which is not below 3, so
            // Destroy runs.
            if (Status != CaravanStatus.Disappearing) return;

            _ticksSinceArrival++;

            if (_ticksSinceArrival <
                _balancing.TicksBeforeDisappearingUponArrival) return;
            
            Destroy();
        }
    }
}
