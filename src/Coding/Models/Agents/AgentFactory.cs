/*
 * Builds `Agent` objects in two ways: fresh, with random gender, appearance and name and generated
 * traits, or rebuilt from a saved `AgentDto`. Both paths first create the agent's parts. Many of
 * these parts take closures that read the local `result` before the `Agent` constructor assigns
 * it, so those closures may only run once the agent exists. After construction, each agent gets a
 * behaviour context that wraps an environment of the injected services. It is then initialized
 * with the shared agent behaviour tree.
 */
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Visibility;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.Zenject;
using Zenject;
using RALVALOR.Core.Models.Medicine;
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Balancings;
using System;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Models.Agents.EntityData;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Agents
{
    public class AgentFactory : IAgentFactory
    {

        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;
        private readonly Behaviours _behaviours;
        private readonly BasicTraitsGenerator _basicTraitsGenerator;
        private readonly RandomNameGenerator _randomNameGenerator;
        private readonly ITileService _tileService;
        private readonly IMapShapeService _mapShapeService;
        private readonly IBuildingService _buildingService;
        private readonly IAgentOpinionService _agentOpinionService;
        private readonly IFireLightClusterService _fireLightClusterService;
        private readonly IWaterService _waterService;
        /// <summary>
        /// Lazily injected like `_quadrantService`; its `Value` is read only inside
        /// `CreateContext`, which runs each time an agent is built.
        /// </summary>
        private readonly ILazyInject<AgentService> _agentService;
        private readonly ISectorService _sectorService;
        private readonly ISectorExplorationService _sectorExplorationService;
        private readonly IMonumentService _monumentService;
        private readonly ILazyInject<IQuadrantService> _quadrantService;

        [Inject]
        public AgentFactory(Balancing balancing, Modifiers modifiers, Behaviours behaviours, BasicTraitsGenerator basicTraitsGenerator, RandomNameGenerator randomNameGenerator, ITileService tileService, IMapShapeService mapShapeService, IBuildingService buildingService, IAgentOpinionService agentOpinionService, IFireLightClusterService fireLightClusterService, IWaterService waterService, ILazyInject<AgentService> agentService, ISectorService sectorService, ISectorExplorationService sectorExplorationService, IMonumentService monumentService, ILazyInject<IQuadrantService> quadrantService)
        {
            _balancing = balancing;
            _modifiers = modifiers;
            _behaviours = behaviours;
            _basicTraitsGenerator = basicTraitsGenerator;
            _randomNameGenerator = randomNameGenerator;
            _tileService = tileService;
            _mapShapeService = mapShapeService;
            _buildingService = buildingService;
            _agentOpinionService = agentOpinionService;
            _fireLightClusterService = fireLightClusterService;
            _waterService = waterService;
            _agentService = agentService;
            _sectorService = sectorService;
            _sectorExplorationService = sectorExplorationService;
            _monumentService = monumentService;
            _quadrantService = quadrantService;
        }

        /// <summary>
        /// Creates a new agent in its starting state: not disappeared, not on a journey, behaviour
        /// and step `None`, no movement or animation, visible, no target and no attended medicine.
        /// The quadrant defaults to `Center` when none is given.
        /// </summary>
        public Agent NewAgent(int id, Position position, QuadrantId quadrantId = QuadrantId.Center)
        {
            // Captured by the closures below and assigned only by the `Agent` constructor;
            // invoking any of those closures earlier would dereference null.
            Agent result = null;
            // A true result maps to gender value 0 and a false result maps to 1.
            var gender = (Gender)(RandomExtensions.Evaluate(0.5f) ? 0 : 1);
            var variation = gender.RandomAgentVariation();
            // Asks the generator for a single name of the chosen gender and takes that only entry.
            var name = _randomNameGenerator.RandomNames(1, gender: gender)[0];
            // Opinions are looked up by id first, so an existing record for this id is reused
            // instead of replaced.
            var agentOpinions = _agentOpinionService.FindOrCreate(id);
            // The getters let modifiers be evaluated against the agent's current assigned building
            // type, quadrant, tile water level, factions and employment type at the time they are
            // read, not at creation.
            var modificationsContext = new ModificationsContext(id, agentOpinions, () =>
            {
                Optional<IWorkersBuilding> assignedBuilding = result.AssignedBuilding;
                return assignedBuilding.MapEnum(delegate (IWorkersBuilding building)
                {
                    return building.Type;
                });
            }, () => result.QuadrantId,
               () => _tileService.Get(result.CurrentPosition).TileWater.WaterLevel,
               () => result.Factions.AllFactions.ToList(),
               () => result.EmploymentType);
            // Traits, needs, discontent and fear all take the modifications context, so it has to
            // be built before any of them.
            var basicTraits = _basicTraitsGenerator.Generate(_modifiers.Agent.BasicTraits, modificationsContext);
            var agentNeeds = new AgentNeeds(_balancing.Needs, _modifiers.Agent.Needs, modificationsContext);
            var discontent = new AgentDiscontent(_modifiers.Agent.Discontent, agentNeeds, modificationsContext);
            // Capacity is recomputed on every read from the current behaviour; for example, a
            // balancing capacity of 10 and a multiplier of 1.5 give 15.
            var bag = new ResourceStorage(() => _balancing.Agent.BagCapacity * result.CurrentBehaviour.GetBagCapacityMultiplier(_modifiers.Buildings));
            var torch = new Torch(() => result.CurrentBehaviour.GetTorchRadiusOffset(_modifiers.Buildings), () => result.CurrentBehaviour.GetTorchLightIntensityOffset(_modifiers.Buildings));
            // Fear starts at the balancing start value and reads light intensity from whichever
            // tile the agent currently stands on.
            var fear = new AgentFear(_balancing.AgentFear, _modifiers.Agent.Fear, () => _tileService.Get(result.CurrentPosition).Lightable.LightIntensity, modificationsContext, _balancing.AgentFear.StartValue);
            result = new Agent(id, quadrantId, position, gender, variation, name, false, false, BehaviourType.None, BehaviourStep.None, basicTraits, agentNeeds, discontent, fear, bag, agentOpinions, modificationsContext, _modifiers, _balancing, torch, null, null, new AgentEquipment(RightHandEquipment.None, ShoulderEquipment.None, FrontEquipment.None), VisibilityStatus.Visible, global::RALVALOR.Core.Util.Optional<int>.Empty, true, new List<MedicineType>(), new AgentEntityData(), false, false);
            // The context is built only after `result` is assigned, because the environment is
            // created around the finished agent.
            Context<Agent> context = CreateContext(result);
            result.Initialize(new ContextualizedBehaviour<Agent>(_behaviours.AgentBehaviour, context));
            return result;
        }

        /// <summary>
        /// Restores a saved agent from its DTO, keeping its id, quadrant, position, behaviour state
        /// and stored values.
        /// </summary>
        public Agent NewAgent(AgentDto dto)
        {
            var dtoPosition = Position.Of(dto.Position);
            var variation = new AgentVariation(dto.Variation.Body, dto.Variation.Hair, dto.Variation.Clothes);
            Agent result = null;
            IAgentOpinions agentOpinions = _agentOpinionService.FindOrCreate(dto.Id);
            var modificationsContext = new ModificationsContext(dto.Id, agentOpinions, () =>
            {
                Optional<IWorkersBuilding> assignedBuilding = result.AssignedBuilding;
                return assignedBuilding.MapEnum(delegate (IWorkersBuilding building)
                {
                    return building.Type;
                });
            }, () => result.QuadrantId,
               () => _tileService.Get(result.CurrentPosition).TileWater.WaterLevel,
               () => result.Factions.AllFactions.ToList(),
               () => result.EmploymentType);
            var torch = new Torch(() => result.CurrentBehaviour.GetTorchRadiusOffset(_modifiers.Buildings), () => result.CurrentBehaviour.GetTorchLightIntensityOffset(_modifiers.Buildings));
            // Saved trait values are used directly here rather than regenerated, so a loaded agent
            // keeps its personality.
            var basicTraits = new BasicTraits(dto.BasicTraits.Agreeableness, dto.BasicTraits.OpennessToExperience, dto.BasicTraits.Conscientiousness, dto.BasicTraits.Extraversion, dto.BasicTraits.Neuroticism, _modifiers.Agent.BasicTraits, modificationsContext);
            // Each need gets back both its value and its ticks since the last decrement, so
            // decrement timing continues from where it stopped.
            var foodNeed = new Need(NeedType.Food, _balancing.Needs.Food, _modifiers.Agent.Needs.Food, modificationsContext, dto.Needs.Food.Value, dto.Needs.Food.TicksSinceLastDecrement);
            var sleepNeed = new Need(NeedType.Sleep, _balancing.Needs.Sleep, _modifiers.Agent.Needs.Sleep, modificationsContext, dto.Needs.Sleep.Value, dto.Needs.Sleep.TicksSinceLastDecrement);
            var spiritualNeed = new Need(NeedType.Spiritual, _balancing.Needs.Spiritual, _modifiers.Agent.Needs.Spiritual, modificationsContext, dto.Needs.Spiritual.Value, dto.Needs.Spiritual.TicksSinceLastDecrement);
            var socialNeed = new Need(NeedType.Social, _balancing.Needs.Social, _modifiers.Agent.Needs.Social, modificationsContext, dto.Needs.Social.Value, dto.Needs.Social.TicksSinceLastDecrement);
            // The needs are passed in food, sleep, social, spiritual order, which differs from the
            // order they are declared above.
            var agentNeeds = new AgentNeeds(foodNeed, sleepNeed, socialNeed, spiritualNeed);
            var discontent = new AgentDiscontent(_modifiers.Agent.Discontent, agentNeeds, modificationsContext);
            var fear = new AgentFear(_balancing.AgentFear, _modifiers.Agent.Fear, () => _tileService.Get(result.CurrentPosition).Lightable.LightIntensity, modificationsContext, dto.Fear);
            var bag = new ResourceStorage(() => _balancing.Agent.BagCapacity * result.CurrentBehaviour.GetBagCapacityMultiplier(_modifiers.Buildings));
            // A missing saved movement stays null, the same as a fresh agent.
            var movement = dto.CurrentMovement?.ToModel();
            // A negative `TargetId` means no target; for example, -1 becomes `Empty` while 0
            // becomes `Optional.Of(0)`. The agent is flagged as loaded from a save.
            result = new Agent(dto.Id, dto.QuadrantId, dtoPosition, dto.Gender, variation, dto.Name, dto.IsDisappeared, dto.IsOnJourney, dto.CurrentBehaviour, dto.CurrentBehaviourStep, basicTraits, agentNeeds, discontent, fear, bag, agentOpinions, modificationsContext, _modifiers, _balancing, torch, movement, dto.CurrentAnimation, dto.Equipment.ToModel(), dto.Visibility, dto.TargetId >= 0 ? RALVALOR.Core.Util.Optional.Of(dto.TargetId) : RALVALOR.Core.Util.Optional<int>.Empty, dto.RecentlyExploredSector, dto.AttendedMedicineTypes, entityData: AgentEntityData.FromDto(dto.EntityData), isLoadedFromSave: true, isInsane: dto.IsInsane);

            Context<Agent> context = CreateContext(result);
            result.Initialize(new ContextualizedBehaviour<Agent>(_behaviours.AgentBehaviour, context));
            // Bag contents are restored last, after `result` is assigned and initialized, because
            // the bag's capacity closure reads `result.CurrentBehaviour`.
            dto.Bag.Data.ForEach(delegate (Serialization.Types.ResourceStorageRecord record)
            {
                bag.Add(record.Type, record.Amount);
            });
            return result;
        }

        /// <summary>
        /// Wraps the subject in an environment built from the injected services, and resolves the
        /// lazy agent and quadrant services at this point.
        /// </summary>
        private Context<T> CreateContext<T>(T subject) where T : class, ISubject
        {
            return new Context<T>(new global::RALVALOR.Core.Environments.Environment<T>(subject, _tileService, _mapShapeService, _buildingService, _modifiers, _fireLightClusterService, _waterService, _agentService.Value, _sectorService, _sectorExplorationService, _monumentService, _quadrantService.Value), subject, _balancing, _modifiers);
        }
    }
}
