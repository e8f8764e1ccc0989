/*
 * Models one agent's live state: position and quadrant, current behaviour and step, building
 * assignment, caravan and journey status, disappearance, medicine effects, targets and interaction
 * counts. Each change goes through a method or property setter that updates the fields and then
 * raises a matching event, so views and systems can react. Initialize must run after construction
 * and before the CurrentBehaviour setter or UpdateResourceProduction is used, because Behaviour
 * and ResourceAutoProduction stay null until then. Building assignment keeps the agent's assigned
 * building, its assignment type and the building's worker registration in step. Agents compare
 * equal by Id alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.AgentBehaviour.Interactions;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Agents.Variation;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Agents.EntityData;
using RALVALOR.Core.Models.Agents.Factions;
using RALVALOR.Core.Models.Agents.Insanity;
using RALVALOR.Core.Models.Agents.Medicine;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Models.Agents.RandomDisappearing;
using RALVALOR.Core.Models.Agents.ResourceProduction;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Visibility;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Agents
{
    /// <summary>
    /// Equality and hashing use only Id, so two Agent instances built for the same id, such as one
    /// made by CopyForAgentStage, count as equal in sets and dictionaries.
    /// </summary>
    public class Agent : ISubject, IIdentifiable, IAnimationPerformer<AgentAnimation>, IDisappearable, IFocusable,
        IPersistenceModel
    {
        /// <summary>
        /// Read again on every multiplier, offset and fear query rather than copied, so current
        /// modifier values apply at each use.
        /// </summary>
        private readonly Modifiers _modifiers;
        private readonly Balancing _balancing;

        /// <summary>
        /// Only changed through CaravanToFollow, whose setter also switches CurrentBehaviour.
        /// </summary>
        [CanBeNull]
        private ICaravan _caravanToFollow;

        private BehaviourType _currentBehaviour;
        private BehaviourStep _currentBehaviourStep;
        /// <summary>
        /// Lazily cached value of CanIgnoreStayInLight. It is reset to null only by
        /// ClearPropertyCaches.
        /// </summary>
        private bool? _canIgnoreStayInLight;

        private QuadrantId _quadrantId;
        private string _name;
        private AgentBuildingAssignmentType _assignedBuildingAssignmentType;
        /// <summary>
        /// Lazily cached dark-tile multiplier. It is reset to null only by ClearPropertyCaches.
        /// </summary>
        private float? _darkTileMovementTimeMultiplier;

        /// <summary>
        /// Told about every accepted step in Move.
        /// </summary>
        private readonly AgentAutoFoodIncrease _autoFoodIncrease;

        public int Id { get; }
        public IAgentFactions Factions { get; }
        public ITaggable Tags { get; } = new Taggable();
        public IVisibility Visibility { get; } = new Visibility.Visibility(VisibilityStatus.Visible);
        public IBasicTraits BasicTraits { get; }
        public AgentNeeds Needs { get; }
        public IAgentDiscontent Discontent { get; }
        public IAgentFear Fear { get; }
        public IAgentOpinions Opinions { get; }
        public ModificationsContext ModificationsContext { get; }
        public AgentMedicineAutoConsumption MedicineAutoConsumption { get; }
        public IAgentEquipment Equipment { get; }
        public ITorch Torch { get; }
        public AgentRitualStats RitualStats { get; }
        public AgentEntityData EntityData { get; }
        /// <summary>
        /// Null until Initialize creates it.
        /// </summary>
        public AgentResourceAutoProduction ResourceAutoProduction { get; private set; }
        public IAgentInsanity Insanity { get; }
        public IAgentRandomDisappearance RandomDisappearance { get; }

        /// <summary>
        /// Backing field for AssignedBuilding. RestoreAssignedBuilding writes it directly to skip
        /// the setter's behaviour reset and event.
        /// </summary>
        private Optional<IWorkersBuilding> _assignedBuilding = Optional.Empty<IWorkersBuilding>();

        /// <summary>
        /// Copies the given state into fields. Medicine auto consumption, auto food increase,
        /// factions, ritual stats, insanity and random disappearance are new objects built from the
        /// arguments. The random disappearance object gets this agent's Disappear method as its
        /// callback. Behaviour is not set here, so Initialize must follow.
        /// </summary>
        public Agent(int id, QuadrantId quadrantId, Position position, Gender gender, AgentVariation variation,
            string name, bool isDisappeared, bool isOnJourney, BehaviourType currentBehaviour,
            BehaviourStep currentBehaviourStep, IBasicTraits basicTraits, AgentNeeds needs,
            IAgentDiscontent discontent, IAgentFear fear, IResourceStorage bag, IAgentOpinions opinions,
            ModificationsContext modificationsContext, Modifiers modifiers, Balancing balancing, ITorch torch,
            Movement? currentMovement, AgentAnimation? currentAnimation, IAgentEquipment agentEquipment,
            VisibilityStatus visibilityStatus, Optional<int> target, bool recentlyExploredSector,
            IEnumerable<MedicineType> attendedRitualMedicineTypes, AgentEntityData entityData, bool isLoadedFromSave, 
            bool isInsane)
        {
            Id = id;
            QuadrantId = quadrantId;
            CurrentPosition = position;
            Gender = gender;
            Variation = variation;
            _name = name;
            IsDisappeared = isDisappeared;
            IsOnJourney = isOnJourney;
            _currentBehaviour = currentBehaviour;
            _currentBehaviourStep = currentBehaviourStep;
            BasicTraits = basicTraits;
            Needs = needs;
            Discontent = discontent;
            Fear = fear;
            Bag = bag;
            Opinions = opinions;
            ModificationsContext = modificationsContext;
            _modifiers = modifiers;
            _balancing = balancing;
            Torch = torch;
            MedicineAutoConsumption = new AgentMedicineAutoConsumption(modifiers.Agent.Medicine, this);
            CurrentMovement = currentMovement;
            CurrentAnimation = currentAnimation;
            Equipment = agentEquipment;
            // The Visibility property starts as Visible, then takes the status passed in.
            Visibility.Initialize(visibilityStatus);
            Target = target;
            _autoFoodIncrease = new AgentAutoFoodIncrease(modifiers.Agent.Movement, this);
            Factions = new AgentFactions(this);
            RecentlyExploredSector = recentlyExploredSector;
            RitualStats = new AgentRitualStats(attendedRitualMedicineTypes);
            EntityData = entityData;
            IsLoadedFromSave = isLoadedFromSave;
            Insanity = new AgentInsanity(isInsane);
            RandomDisappearance = new AgentRandomDisappearance(_balancing.Agent.CheckDisappearingChanceEveryNthTick, 
                Disappear, _modifiers.Agent.Disappearing);
        }

        /// <summary>
        /// Builds a second agent with the same id. It shares the same trait, needs, discontent,
        /// fear, bag, opinions, modification context, torch and entity data objects. It resets
        /// journey status, movement, animation, equipment, visibility and the loaded-from-save
        /// flag. No event subscriptions carry over. Behaviour is unset, so the copy needs its own
        /// Initialize.
        /// </summary>
        public Agent CopyForAgentStage()
        {
            return new Agent(Id, QuadrantId, CurrentPosition, Gender, Variation, Name, IsDisappeared, false,
                CurrentBehaviour, CurrentBehaviourStep, BasicTraits, Needs, Discontent, Fear, Bag, Opinions,
                ModificationsContext, _modifiers, _balancing, Torch, null, null,
                new AgentEquipment(RightHandEquipment.None, ShoulderEquipment.None, FrontEquipment.None),
                VisibilityStatus.Visible, Target.IsPresent ? Target.Value : -1, RecentlyExploredSector,
                RitualStats.AttendedMedicineTypes, EntityData, false, Insanity.IsInsane);
        }

        /// <summary>
        /// Fear is stored as its base value only. A missing target is written as -1.
        /// </summary>
        public AgentDto ToDto()
        {
            return new AgentDto(Id,
                QuadrantId,
                CurrentPosition.ToDto(),
                Gender,
                Variation.ToDto(),
                Name,
                IsDisappeared,
                IsOnJourney,
                Needs.ToDto(),
                Fear.BaseValue,
                BasicTraits.ToDto(),
                Bag.ToDto(), CurrentBehaviour,
                CurrentBehaviourStep,
                CurrentMovement?.ToDto(),
                CurrentAnimation, Equipment.ToDto(),
                Visibility.Status, Target.IsPresent ? Target.Value : -1,
                RecentlyExploredSector, RitualStats.AttendedMedicineTypes.ToArray(), EntityData.ToDto(), Insanity.IsInsane);
        }

        public bool IsLoadedFromSave { get; }
        public event BeforeSavedHandler OnBeforeSaved;

        /// <summary>
        /// Raises OnBeforeSaved. Listeners that need to push pending state into the model can do so
        /// before ToDto is read.
        /// </summary>
        public void BeforeSave()
        {
            OnBeforeSaved?.Invoke();
        }

        public event NewTargetAgentHandler OnNewTarget;
        public Optional<int> Target { get; private set; }

        /// <summary>
        /// Stores only the target's id and raises OnNewTarget with that id. ClearTarget below
        /// raises no event.
        /// </summary>
        public void SetTarget(Agent agent)
        {
            Target = Optional.Of(agent.Id);
            OnNewTarget?.Invoke(Target.Value);
        }

        public void ClearTarget()
        {
            Target = Optional<int>.Empty;
        }

        public bool IsTradePassenger { get; set; }
        public bool IsAssignedToOutpostCaravan { get; set; }
        public bool CanBecomeTradePassenger => CanJoinCaravan;
        /// <summary>
        /// Agents already in an outpost quadrant can join trade caravans as passengers, but cannot
        /// be sent on outpost caravans.
        /// </summary>
        public bool CanBeSentOnOutpostCaravan => CanJoinCaravan && !QuadrantId.IsOutpostQuadrant();

        /// <summary>
        /// Blocked while the current behaviour cannot be interrupted, or while the agent is already
        /// a trade passenger or assigned to an outpost caravan.
        /// </summary>
        private bool CanJoinCaravan => CurrentBehaviourCanBeInterrupted && !IsTradePassenger &&
                                       !IsAssignedToOutpostCaravan;

        [CanBeNull]
        public ICaravan CaravanToFollow
        {
            get => _caravanToFollow;
            // Setting a caravan switches to FollowingCaravan, and null switches to None, through
            // the CurrentBehaviour setter. Moving from one caravan to another keeps the same
            // behaviour type, so nothing is aborted or cleared.
            set
            {
                _caravanToFollow = value;
                CurrentBehaviour = value == null
                    ? BehaviourType.None
                    : BehaviourType.FollowingCaravan;
            }
        }

        /// <summary>
        /// Throws a NullReferenceException if called before Initialize.
        /// </summary>
        public void UpdateResourceProduction(Tick tick) => ResourceAutoProduction.Tick(tick);

        #region BehaviourTree
        public IContextualizedBehaviour Behaviour { get; private set; }
        
        public event BehaviourTypeChangedHandler OnBehaviourTypeChanged;
        public event BehaviourStepChangedHandler OnBehaviourStepChanged;
        public event BehaviourFailedHandler OnBehaviourFailed;

        /// <summary>
        /// The quadrant is handed over as a lambda, so resource production always reads the agent's
        /// current QuadrantId rather than the one at initialization time.
        /// </summary>
        public void Initialize(IContextualizedBehaviour behaviour)
        {
            Behaviour = behaviour;
            ResourceAutoProduction = new AgentResourceAutoProduction(() => QuadrantId, _modifiers.Agent, ModificationsContext);
        }

        public BehaviourType CurrentBehaviour
        {
            get => _currentBehaviour;
            // Order matters. The new type is stored first. The step is then reset, which may raise
            // OnBehaviourStepChanged. Next the running tree is aborted and the bag cleared, which
            // uses the new type's list of resources to remove. OnBehaviourTypeChanged comes last.
            // Assigning the current value does nothing at all.
            set
            {
                if (_currentBehaviour == value) return;
                _currentBehaviour = value;
                CurrentBehaviourStep = BehaviourStep.None;
                Behaviour.Abort();
                ClearBag();
                OnBehaviourTypeChanged?.Invoke();
            }
        }

        public BehaviourStep CurrentBehaviourStep
        {
            get => _currentBehaviourStep;
            // The value is always written, but OnBehaviourStepChanged fires only when it differs
            // from the previous step.
            set
            {
                var changed = _currentBehaviourStep != value;
                _currentBehaviourStep = value;
                if (changed) OnBehaviourStepChanged?.Invoke();
            }
        }

        public bool CurrentBehaviourCannotBeInterruptedBy(BehaviourType newBehaviour)
        {
            // Casting to a nullable value routes the call to the private rule check. There, null
            // means "any behaviour at all" and is used by CurrentBehaviourCannotBeInterrupted.
            return CurrentBehaviourCannotBeInterruptedBy((BehaviourType?) newBehaviour);
        }

        public bool CurrentBehaviourCannotBeInterrupted => CurrentBehaviourCannotBeInterruptedBy(null);

        private bool CurrentBehaviourCanBeInterrupted => !CurrentBehaviourCannotBeInterrupted;

        /// <summary>
        /// Checks the rules in order and stops at the first one that blocks. TradePost,
        /// FollowingCaravan and BeingWeird can only be replaced by the same type. A journey blocks
        /// everything except Journey. Insanity blocks any behaviour not related to insanity, and
        /// also blocks the null query. BeingSacrificed blocks even itself. With null, every "!="
        /// comparison is true. For example, an agent in TradePost cannot be interrupted by
        /// TradePost-null, yet TradePost to TradePost passes the first rule.
        /// </summary>
        private bool CurrentBehaviourCannotBeInterruptedBy(BehaviourType? newBehaviour)
        {
            if (CurrentBehaviour == BehaviourType.TradePost && newBehaviour != CurrentBehaviour) return true;
            if (CurrentBehaviour == BehaviourType.FollowingCaravan && newBehaviour != CurrentBehaviour)
                return true;
            if (newBehaviour != BehaviourType.Journey && IsOnJourney)
                return true;
            if ((newBehaviour.HasValue && !newBehaviour.Value.IsRelatedToInsaneBehaviour()) || 
                newBehaviour == null) 
                if (Insanity.IsInsane) return true;
            if (CurrentBehaviour == BehaviourType.BeingWeird && newBehaviour != CurrentBehaviour)
                return true;
            if (CurrentBehaviour == BehaviourType.BeingSacrificed)
                return true;
            return false;
        }

        /// <summary>
        /// Only raises OnBehaviourFailed and leaves the behaviour and its step unchanged.
        /// </summary>
        public void FailBehaviour(BehaviourType behaviourType)
        {
            OnBehaviourFailed?.Invoke(behaviourType);
        }
        #endregion

        public event MovedHandler OnMoved;
        public event CurrentMovementChangedHandler OnCurrentMovementChanged;
        public Movement? CurrentMovement { get; private set; }

        /// <summary>
        /// Accepts one step at a time, starting from the current position. A movement of Distance
        /// 2, or one starting elsewhere, throws. The food increase is applied first. The position
        /// then jumps to the destination at once, and CurrentMovement keeps the step's remaining
        /// duration for later ticks.
        /// </summary>
        public void Move(Movement movement)
        {
            if (!Equals(movement.From, CurrentPosition))
                throw new ArgumentException("From position and current position must be equal");

            if (movement.Distance != 1)
                throw new ArgumentException(
                    $"Can not move more distance {movement.Distance}, moving from {movement.From} to {movement.To} is illegal.");
            _autoFoodIncrease.OnMoved();
            CurrentMovement = movement;
            CurrentPosition = movement.To;
            OnMoved?.Invoke(movement);
        }

        /// <summary>
        /// Each tick lowers the remaining duration and reports the new value. The movement is
        /// dropped only afterwards, so listeners also receive the final tick where IsOver is true.
        /// With no current movement, nothing happens.
        /// </summary>
        public void TickMovement()
        {
            CurrentMovement = CurrentMovement?.DecrementDurationLeft();
            if (CurrentMovement != null)
                OnCurrentMovementChanged?.Invoke(CurrentMovement.Value);
            if (CurrentMovement != null && CurrentMovement.Value.IsOver)
                CurrentMovement = null;
        }

        /// <summary>
        /// Returns true for every position.
        /// </summary>
        public bool CanMoveTo(Position position) => true;
        
        /// <summary>
        /// Computed on first read and then frozen. A later behaviour change is not reflected until
        /// ClearPropertyCaches runs.
        /// </summary>
        public bool CanIgnoreStayInLight => _canIgnoreStayInLight ??= CurrentBehaviourCannotBeInterrupted;

        public event CurrentQuadrantChangedHandler OnCurrentQuadrantChanged;
        public Position CurrentPosition { get; private set; }

        public QuadrantId QuadrantId
        {
            get => _quadrantId;
            // OnCurrentQuadrantChanged fires only when the id actually changes.
            set
            {
                if (_quadrantId == value) return;
                _quadrantId = value;
                OnCurrentQuadrantChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// False while following a caravan or at the trade post, and true for every other
        /// behaviour.
        /// </summary>
        public bool IsAssignedToQuadrant
        {
            get
            {
                switch (CurrentBehaviour)
                {
                    case BehaviourType.FollowingCaravan:
                    case BehaviourType.TradePost: return false;
                    default: return true;
                }
            }
        }

        public IResourceStorage Bag { get; }

        /// <summary>
        /// Called from the CurrentBehaviour setter after the new type is stored. It removes every
        /// resource type listed for that type that the bag holds any of.
        /// </summary>
        private void ClearBag()
        {
            foreach (var resourceType in _currentBehaviour.GetResourceTypesToClear())
            {
                if (Bag.HasAny(resourceType))
                    Bag.RemoveAll(resourceType);
            }
        }

        public event NameChangedHandler OnNameChanged;

        public string Name
        {
            get => _name;
            set
            {
                // The static Equals handles null on either side, so changing a null name to a
                // value, or back, is detected.
                if (Equals(_name, value)) return;
                _name = value;
                OnNameChanged?.Invoke(_name);
            }
        }

        public Gender Gender { get; }
        public bool Female => Gender == Gender.Female;
        public AgentVariation Variation { get; }
        public AgentVariationModifiers VariationModifiers => _modifiers.Agent.Variation;

        public event AssignedBuildingChangedHandler OnAssignedBuildingChanged;
        
        /// <summary>
        /// Either assignment type, normal or secondary, counts as employed.
        /// </summary>
        public AgentEmploymentType EmploymentType => _assignedBuilding.IsPresent 
            ? AgentEmploymentType.Employed 
            : AgentEmploymentType.Unemployed;

        /// <summary>
        /// The registration is read before the building is cleared, because CurrentRegistration
        /// dereferences AssignedBuilding.Value. The assignment type field is left as it was, and
        /// the next assignment overwrites it.
        /// </summary>
        public void UnassignFromBuilding()
        {
            if (!IsAssignedToABuilding) return;
            LogForAgent($"Unassigned from {AssignedBuilding.Value} as {_assignedBuildingAssignmentType}");
            CurrentRegistration.Unregister(this);
            AssignedBuilding = Optional.Empty<IWorkersBuilding>();
        }

        public bool IsAssignedToABuilding => _assignedBuilding.IsPresent;
        public bool IsAssignedToSecondaryWorkerBuilding => _assignedBuilding.IsPresent && _assignedBuildingAssignmentType == AgentBuildingAssignmentType.Secondary;
        private bool IsAssignedToPrimaryWorkerBuilding => _assignedBuilding.IsPresent && _assignedBuildingAssignmentType == AgentBuildingAssignmentType.Normal;
        public bool IsAssignedTo(BuildingType buildingType) =>
            _assignedBuilding.Filter(building => building.Type == buildingType).IsPresent;

        public bool IsAssignedTo(IBuilding building) =>
            _assignedBuilding.Filter(workersBuilding => workersBuilding == building).IsPresent;
        public bool CanBeAssignedToAnyBuilding => CurrentBehaviourCanBeInterrupted && !IsAssignedToOutpostCaravan;

        /// <summary>
        /// Capacity is not checked here, only whether the agent and building fit. A request for the
        /// building the agent already holds under the same type is rejected, but the other type is
        /// allowed. For example, a primary worker of building B asking for a Secondary slot at B
        /// gets true.
        /// </summary>
        public bool CanBeAssignedToBuilding(IBuilding building, AgentBuildingAssignmentType assignmentType)
        {
            if (!CanBeAssignedToAnyBuilding) return false;
            if (IsOnJourney) return false;
            if (building.QuadrantId != QuadrantId) return false;
            if (IsAssignedToSecondaryWorkerBuilding && assignmentType == AgentBuildingAssignmentType.Secondary)
            {
                if (AssignedBuilding.Value == building) return false;
            }
            if (IsAssignedToPrimaryWorkerBuilding && assignmentType == AgentBuildingAssignmentType.Normal)
            {
                if (AssignedBuilding.Value == building) return false;
            }
            return true;
        }
        public Optional<IWorkersBuilding> AssignedBuilding
        {
            get => _assignedBuilding;
            // Any write, even of the same building, resets a building-task behaviour to None,
            // which aborts it and clears the bag. OnAssignedBuildingChanged fires on every write.
            private set
            {
                if (CurrentBehaviour.IsBuildingTask())
                    CurrentBehaviour = BehaviourType.None;
                _assignedBuilding = value;
                OnAssignedBuildingChanged?.Invoke();
            }
        }

        /// <summary>
        /// Returns silently when the target registration is full. The assignment type is stored
        /// before the AssignedBuilding setter runs, so its event listeners already see the new
        /// type. The agent is registered with the new building before being unregistered from the
        /// old one, which is looked up using the old type.
        /// </summary>
        public void AssignToBuilding(IWorkersBuilding building, AgentBuildingAssignmentType assignmentType)
        {
            if (assignmentType == AgentBuildingAssignmentType.Secondary && !(building is ISecondaryWorkersBuilding))
                throw new ArgumentException("Building must be a secondary workers building");
            var registration = GetBuildingRegistration(building, assignmentType);
            if (!registration.HasCapacityLeft)
            {
                return;
            }

            LogForAgent($"Assigned to {building} as {assignmentType}");
            var oldBuilding = AssignedBuilding;
            var oldAssignmentType = _assignedBuildingAssignmentType;

            _assignedBuildingAssignmentType = assignmentType;
            AssignedBuilding = Optional.Of(building);
            registration.Register(this);

            if (!oldBuilding.IsPresent) return;
            LogForAgent($"Unassigned from {oldBuilding.Value} as {oldAssignmentType}");
            GetBuildingRegistration(oldBuilding.Value, oldAssignmentType).Unregister(this);
        }
        
        /// <summary>
        /// Writes the field directly: no behaviour reset, no event and no capacity check. The
        /// registration is chosen from the passed type before the field is updated.
        /// </summary>
        public void RestoreAssignedBuilding(IWorkersBuilding building, AgentBuildingAssignmentType assignmentType)
        {
            if (assignmentType == AgentBuildingAssignmentType.Secondary && !(building is ISecondaryWorkersBuilding))
                throw new ArgumentException("Building must be a secondary workers building");
            _assignedBuilding = Optional.Of(building);
            GetBuildingRegistration(building, assignmentType).Register(this);
            _assignedBuildingAssignmentType = assignmentType;
        }

        /// <summary>
        /// There is no capacity check, because the replaced agent's slot is handed over through the
        /// registration's Replace. The replaced agent loses its building through its own setter,
        /// which also resets its building task. Its assignment type field stays as it was.
        /// </summary>
        public void AssignAndReplaceBuilding(IWorkersBuilding building, Agent agentToReplace, AgentBuildingAssignmentType assignmentType)
        {
            if (assignmentType == AgentBuildingAssignmentType.Secondary && !(building is ISecondaryWorkersBuilding))
                throw new ArgumentException("Building must be a secondary workers building");
            
            LogForAgent($"Assigned to {building} as {assignmentType} and replaces {agentToReplace.Name}");
            var oldBuilding = AssignedBuilding;
            var oldAssignmentType = _assignedBuildingAssignmentType;
            
            AssignedBuilding = Optional.Of(building);
            _assignedBuildingAssignmentType = assignmentType;
            agentToReplace.AssignedBuilding = Optional.Empty<IWorkersBuilding>();

            GetBuildingRegistration(building, assignmentType).Replace(agentToReplace, this);

            if (!oldBuilding.IsPresent) return;
            LogForAgent($"Unassigned from {oldBuilding.Value} as {oldAssignmentType}");
            GetBuildingRegistration(oldBuilding.Value, oldAssignmentType).Unregister(this);
        }

        /// <summary>
        /// Maps the type to the normal or secondary worker registration. Public callers check for
        /// ISecondaryWorkersBuilding before this point, so the cast for Secondary does not fail for
        /// them.
        /// </summary>
        private IRegistration<Agent> GetBuildingRegistration(IWorkersBuilding workersBuilding, AgentBuildingAssignmentType assignmentType)
        {
            IRegistration<Agent> registration;
            switch (assignmentType)
            {
                case AgentBuildingAssignmentType.Normal:
                    registration = workersBuilding.Workers;
                    break;
                case AgentBuildingAssignmentType.Secondary:
                    registration = ((ISecondaryWorkersBuilding) workersBuilding).SecondaryWorkers;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(assignmentType), assignmentType, null);
            }

            return registration;
        }

        /// <summary>
        /// Needs a present building. Every type other than Secondary falls back to the normal
        /// Workers registration.
        /// </summary>
        private IRegistration<Agent> CurrentRegistration
        {
            get
            {
                switch (_assignedBuildingAssignmentType)
                {
                    case AgentBuildingAssignmentType.Secondary:
                        return ((ISecondaryWorkersBuilding) AssignedBuilding.Value).SecondaryWorkers;
                    default:
                        return AssignedBuilding.Value.Workers;
                }
            }
        }
        
        public event SentOnJourneyHandler OnSentOnJourney;
        public event ReturnedFromJourneyHandler OnReturnedFromJourney;
        public bool IsOnJourney { get; private set; }

        /// <summary>
        /// IsOnJourney is set before anything else, so from here on the interruption rules block
        /// every behaviour except Journey. Only the step is switched to exploring, and the
        /// behaviour type is left as it is.
        /// </summary>
        public void SendOnJourney()
        {
            Logger.LogInfo(Name + " is sent on journey");
            IsOnJourney = true;
            CurrentBehaviourStep = BehaviourStep.Journey_Exploring;
            Visibility.Hide();
            OnSentOnJourney?.Invoke();
        }

        /// <summary>
        /// Resetting to None aborts the current tree and clears the bag when the type differs. The
        /// Stand animation is set directly, without raising OnAnimation.
        /// </summary>
        public void ReturnFromJourney()
        {
            Logger.LogInfo(Name + " is returned from journey");
            IsOnJourney = false;
            CurrentBehaviour = BehaviourType.None;
            CurrentAnimation = AgentAnimation.Stand;
            Visibility.Show();
            OnReturnedFromJourney?.Invoke();
        }

        public float ExploreTimeMultiplier => 1;

        /// <summary>
        /// The behaviour multiplier and the modifier multiplier are combined additively around 1.
        /// For example, 1.2 and 0.9 give 1.2 + 0.9 - 1 = 1.1.
        /// </summary>
        public float MovementTimeMultiplier => _currentBehaviour.GetMovementTimeMultiplier(_modifiers.Buildings) +
                                                _modifiers.Agent.Movement.MovementTimeMultiplier - 1;

        /// <summary>
        /// Only tiles with light intensity exactly 0 count as dark. There the result is 1 - (1 - m)
        /// = m, so a dark multiplier of 1.5 gives 1.5, and any negative m is clamped to 0. Lit
        /// tiles give 1.
        /// </summary>
        public float GetTileSpecificMovementTimeMultiplier(ITile tile)
        {
            var fastTileTimeOffset = 1f;
            if (tile.Lightable.LightIntensity == 0)
            {
                _darkTileMovementTimeMultiplier ??= _modifiers.Agent.Movement.DarkTileMovementTimeMultiplier;
                fastTileTimeOffset -= 1 - _darkTileMovementTimeMultiplier.Value;
            }
            
            return Mathf.Clamp(fastTileTimeOffset, 0, float.MaxValue);
        }

        /// <summary>
        /// Forces both lazily cached values to be read again from modifiers and behaviour on their
        /// next access.
        /// </summary>
        public void ClearPropertyCaches()
        {
            _darkTileMovementTimeMultiplier = null;
            _canIgnoreStayInLight = null;
        }

        /// <summary>
        /// The sum is not clamped. For example, a base of 5, a behaviour offset of 1 and a modifier
        /// offset of -2 give 4, and larger negative offsets could go below zero.
        /// </summary>
        public int ExploreRadius => _balancing.Agent.ExploreRadius +
                                    _currentBehaviour.GetExploreRadiusOffset(_modifiers.Buildings) +
                                    _modifiers.Agent.Exploration.ExploreRadiusOffset;

        public bool RecentlyExploredSector { get; set; }

        public void Eat(int amount)
        {
            Needs.Food.Satisfy(amount);
        }

        public event DisappearedHandler OnDisappeared;
        /// <summary>
        /// Uses the no-argument interruption check, so insanity, the trade post, caravans,
        /// BeingWeird or BeingSacrificed also prevent disappearing.
        /// </summary>
        public bool CanDisappear => CurrentBehaviourCanBeInterrupted && !IsOnJourney;
        public bool IsDisappeared { get; private set; }

        /// <summary>
        /// Also called back by RandomDisappearance. It drops the current movement without raising
        /// OnCurrentMovementChanged, and leaves behaviour, position and building assignment
        /// untouched.
        /// </summary>
        public void Disappear(DisappearingReason reason)
        {
            LogForAgent($"{Name} is disappeared because of {reason}");
            IsDisappeared = true;
            CurrentMovement = null;
            OnDisappeared?.Invoke(reason);
        }

        public event ReappearedHandler OnReappeared;

        /// <summary>
        /// Places the agent at the given position directly, without raising OnMoved or checking
        /// distance.
        /// </summary>
        public void Reappear(ReappearingReason reason, Position position)
        {
            LogForAgent($"{Name} reappeared because of {reason}");
            CurrentPosition = position;
            IsDisappeared = false;
            OnReappeared?.Invoke(reason);
        }
        
        public event MedicineConsumedHandler OnMedicineConsumed;

        public void ConsumeMedicine(ResourceType resourceType, float amount)
        {
            // A zero amount returns before the resource type is checked, so even a non-medicine
            // type with amount 0 does not throw.
            if (amount == 0) return;
            ChangeFearOnMedicineConsumption(resourceType, amount);
            OnMedicineConsumed?.Invoke(resourceType, amount);
        }

        private void ChangeFearOnMedicineConsumption(ResourceType resourceType, float amount)
        {
            // Fear changes linearly with the amount consumed. For example, a per-unit change of -2
            // and an amount of 1.5 give -3. Any type other than the three medicines throws.
            var fearChangePerMedicine = resourceType switch
            {
                ResourceType.GreenMedicine => _modifiers.Agent.Fear.FearChangeOnGreenMedicineConsumption.Change,
                ResourceType.RedMedicine => _modifiers.Agent.Fear.FearChangeOnRedMedicineConsumption.Change,
                ResourceType.YellowMedicine => _modifiers.Agent.Fear.FearChangeOnYellowMedicineConsumption.Change,
                _ => throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType,
                    "Only medicine resources can be consumed")
            };
            var fearChange = fearChangePerMedicine * amount;
            if (fearChange != 0)
                Fear.ChangeValue(fearChange);
        }

        public event AnimationPerformedHandler<AgentAnimation> OnAnimation;
        public AgentAnimation? CurrentAnimation { get; private set; }

        /// <summary>
        /// Overwrites the stored animation before notifying, so listeners that read
        /// CurrentAnimation see the new value.
        /// </summary>
        public void PerformAnimation(AgentAnimation animation)
        {
            CurrentAnimation = animation;
            OnAnimation?.Invoke(animation);
        }
        
        public event FocusedHandler OnFocused;

        public void Focus()
        {
            OnFocused?.Invoke();
        }
        
        public event InteractionPerformedHandler OnInteractionPerformed;

        public event InteractionAttemptedHandler OnInteractionAttempted;
        
        /// <summary>
        /// Counts only interactions that had a result. Bare attempts are tracked separately in
        /// NumberOfInteractionAttempts.
        /// </summary>
        public int NumberOfInteractions => NumberOfPositiveInteractions + NumberOfNeutralInteractions +
                                           NumberOfNegativeInteractions;

        public int NumberOfPositiveInteractions { get; private set; }
        public int NumberOfNeutralInteractions { get; private set; }
        public int NumberOfNegativeInteractions { get; private set; }
        public int NumberOfInteractionAttempts { get; private set; }

        /// <summary>
        /// A performed interaction also counts as an attempt. An unknown result throws before any
        /// counter changes.
        /// </summary>
        public void InteractionPerformed(AgentInteraction interaction)
        {
            switch (interaction.Result)
            {
                case InteractionResult.Positive: NumberOfPositiveInteractions++; break;
                case InteractionResult.Neutral: NumberOfNeutralInteractions++; break;
                case InteractionResult.Negative: NumberOfNegativeInteractions++; break;
                default: throw new ArgumentOutOfRangeException();
            }

            NumberOfInteractionAttempts++;
            OnInteractionPerformed?.Invoke(interaction);
        }

        /// <summary>
        /// Records an attempt without a result, so no category counter changes.
        /// </summary>
        public void InteractionAttempted()
        {
            NumberOfInteractionAttempts++;
            OnInteractionAttempted?.Invoke();
        }
        
        public float SicknessSpreadingProbabilityOffset =>
            _modifiers.Agent.Sickness.SicknessSpreadingProbabilityOffset;
        
        /// <summary>
        /// One logger shared by all agents. LogForAgent tags its messages with the agent id.
        /// </summary>
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Agent));

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so an Agent never equals an instance of a
            // derived type, even with the same id.
            return obj.GetType() == GetType() && Equals((Agent) obj);
        }

        public override int GetHashCode()
        {
            // Matches Equals, which compares only Id.
            return Id;
        }

        private bool Equals(Agent other) => Id == other.Id;
        public override string ToString() => $"Agent:{Id}-{Gender}-{Name}";

        /// <summary>
        /// The agent id is added to the logging context for this one message and removed straight
        /// after. Later log lines therefore do not carry this agent's id.
        /// </summary>
        private void LogForAgent(string message)
        {
            MDC.Put(MDCKey.AgentId, Id);
            Logger.LogInfo(message);
            MDC.Remove(MDCKey.AgentId);
        }
    }
}
