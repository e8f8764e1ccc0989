/*
 * Models an antelope whose life and carcass are tracked apart: Hunt lowers health and at zero
 * plays the die animation and raises OnDied, while the Meat resource raises OnDepleted once its
 * count reaches zero. Move records a movement and TickMovement counts it down, and the current
 * movement and animation are kept so ToDto can save them. Quadrant and behaviour step events are
 * not supported and throw when subscribed. Meat wraps a countable resource set up with no-growth
 * balancing.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.CountableResources;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.GrowingResources;
using RALVALOR.Core.Models.Visibility;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    public class Antelope : IHerbivore
    {
        /// <summary>
        /// Lowered only by Hunt, which clamps it at zero; zero means dead.
        /// </summary>
        private int _health;
        private readonly int _fullHealth;
        private readonly Meat _meat;

        /// <summary>
        /// Used when restoring from saved data, adding the in-progress movement and the last
        /// animation.
        /// </summary>
        public Antelope(int id, Position position, int health, int fullHealth, int meat,
            IEnumerable<int> harvesters, Movement? currentMovement, AnimalAnimation? currentAnimation) :
            this(id, position, health, fullHealth, meat, harvesters)
        {
            CurrentMovement = currentMovement;
            CurrentAnimation = currentAnimation;
        }

        /// <summary>
        /// Every antelope starts Hidden.
        /// </summary>
        public IVisibility Visibility { get; } = new RALVALOR.Core.Models.Visibility.Visibility(VisibilityStatus.Hidden);

        public Antelope(int id, Position position, int health, int fullHealth, int meat, IEnumerable<int> harvesters)
        {
            Id = id;
            CurrentPosition = position;

            _health = health;
            _fullHealth = fullHealth;

            _meat = new Meat(meat, harvesters);
            // Only the new count is used; reaching exactly zero turns into OnDepleted.
            _meat.OnCountChanged += (_, newCount) =>
            {
                if (newCount == 0) Deplete();
            };
        }

        public void Initialize(IContextualizedBehaviour behaviour) 
        {
            Behaviour = behaviour;
        }

        public event DepletedHandler OnDepleted;
        public event DiedHandler OnDied;
        public event MovedHandler OnMoved;
        public event CurrentMovementChangedHandler OnCurrentMovementChanged;
        /// <summary>
        /// Checks against the herd's fixed centre and radius, so Herd must be set before this is
        /// called.
        /// </summary>
        public bool CanMoveTo(Position position)
        {
            return Herd.IsWithingRadius(position);
        }

        /// <summary>
        /// Adding or removing a handler throws NotSupportedException, so generic code must not
        /// subscribe for antelopes.
        /// </summary>
        public event BehaviourStepChangedHandler OnBehaviourStepChanged
        {
            add => throw new System.NotSupportedException();
            remove => throw new System.NotSupportedException();
        }

        public BehaviourStep CurrentBehaviourStep { get; set; }
        public IContextualizedBehaviour Behaviour { get; private set; }

        public IHerd? Herd { get; set; }
        
        public bool IsDead => _health == 0;
        public bool IsAlive => !IsDead;
        /// <summary>
        /// With full health 10, health 4 is injured, 10 is not, and 0 counts as dead rather than
        /// injured.
        /// </summary>
        public bool IsInjured => _health < _fullHealth && !IsDead;
        
        /// <summary>
        /// With health 3 and damage 5 health becomes 0; hunting an already dead antelope raises the
        /// die animation and OnDied again, since the check reads the resulting health.
        /// </summary>
        public void Hunt(int damage)
        {
            _health = Mathf.Max(_health - damage, 0);

            if (_health == 0)
            {
                PerformAnimation(AnimalAnimation.Die);
                OnDied?.Invoke();
            }
        }
        
        public IMeat Meat => _meat;

        public int Id { get; }
        
        public Movement? CurrentMovement { get; private set; }
        /// <summary>
        /// IsAssignedToQuadrant is always false, so callers can check it before touching this
        /// getter.
        /// </summary>
        public QuadrantId QuadrantId => throw new System.InvalidOperationException("Quadrants are not supported");
        public event CurrentQuadrantChangedHandler OnCurrentQuadrantChanged
        {
            add => throw new System.NotSupportedException();
            remove => throw new System.NotSupportedException();
        }

        public bool IsAssignedToQuadrant => false;
        
        public Position CurrentPosition { get; private set; }
        /// <summary>
        /// Constant multipliers and a zero explore radius; tile type never changes an antelope's
        /// movement time.
        /// </summary>
        public float ExploreTimeMultiplier => 0;
        public float MovementTimeMultiplier => 1;
        public float GetTileSpecificMovementTimeMultiplier(ITile tile) => 1;
        public int ExploreRadius => 0;

        /// <summary>
        /// The position jumps to the destination at once; CurrentMovement then carries the
        /// remaining duration for TickMovement.
        /// </summary>
        public void Move(Movement movement)
        {
            CurrentPosition = movement.To;
            CurrentMovement = movement;
            OnMoved?.Invoke(movement);

            PerformAnimation(AnimalAnimation.Walk);
        }
        
        /// <summary>
        /// Listeners get the movement on every tick, including the one where it ends, before it is
        /// cleared to null; with no movement nothing happens.
        /// </summary>
        public void TickMovement()
        {
            CurrentMovement = CurrentMovement?.DecrementDurationLeft();
            if (CurrentMovement.HasValue) OnCurrentMovementChanged?.Invoke(CurrentMovement.Value);

            if (CurrentMovement?.IsOver == true) CurrentMovement = null;
        }

        private void Deplete()
        {
            OnDepleted?.Invoke();
        }
        
        public event AnimationPerformedHandler<AnimalAnimation>? OnAnimation;
        
        public void PerformAnimation(AnimalAnimation animation)
        {
            CurrentAnimation = animation;
            OnAnimation?.Invoke(animation);
        }
        
        public AnimalAnimation? CurrentAnimation { get; private set; }

        /// <summary>
        /// Requires Herd to be set, since its id is saved for Load to rejoin the antelope to its
        /// herd.
        /// </summary>
        public AntelopeDto ToDto()
        {
            return new AntelopeDto(Id, Herd!.Id, CurrentPosition.ToDto(), _health, _fullHealth, _meat.Count, _meat.Harvesters,
                CurrentMovement?.ToDto(), CurrentAnimation);
        }

    }

    /// <summary>
    /// Initialized in the constructor with no-growth balancing and modifiers, so a Meat is usable
    /// as soon as it is built.
    /// </summary>
    public class Meat : CountableResources, IMeat
    {
        public Meat(int count, IEnumerable<int> harvesters) : base(count, harvesters, 0)
        {
            Initialize(new NoGrowthCountableResourceBalancing(), new NoGrowthCountableResourceModifiers());
        }
    }
}
