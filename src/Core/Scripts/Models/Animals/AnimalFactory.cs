/*
 * Builds antelope models and wires each one to its behaviour tree. An antelope is either created
 * fresh from balancing values or restored from a saved DTO, and both paths then go through the
 * same context setup. CreateContext wraps the new animal in an Environment that holds all the
 * world services the constructor received, plus balancing and modifiers. That context is paired
 * with the shared antelope behaviour and passed to Initialize, so every returned antelope already
 * has its behaviour attached.
 */
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Balancings.Animals;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Util.Zenject;
using Zenject;

namespace RALVALOR.Core.Models.Animals
{
  public class AnimalFactory : IAnimalFactory
  {
    private readonly Balancing _balancing;
    private readonly Modifiers _modifiers;
    private readonly RALVALOR.Core.BehaviourTree.Behaviours _behaviours;
    private readonly ITileService _tileService;
    private readonly IMapShapeService _mapShapeService;
    private readonly IBuildingService _buildingService;
    private readonly IFireLightClusterService _fireLightClusterService;
    private readonly IWaterService _waterService;
    private readonly IAgentService _agentService;
    private readonly ISectorService _sectorService;
    private readonly ISectorExplorationService _sectorExplorationService;
    private readonly IMonumentService _monumentService;
    /// <summary>
    /// The quadrant service is read through its Value only inside CreateContext, not in the
    /// constructor, so it is first needed when an animal is built.
    /// </summary>
    private readonly ILazyInject<IQuadrantService> _quadrantService;
    
    [Inject]
    public AnimalFactory(
      Balancing           balancing,
      Modifiers           modifiers,
      RALVALOR.Core.BehaviourTree.Behaviours  behaviours,
      ITileService        tileService,
      IMapShapeService    mapShapeService,
      IBuildingService    buildingService,
      IFireLightClusterService fireLightClusterService,
      IWaterService       waterService,
      IAgentService       agentService,
      ISectorService      sectorService,
      ISectorExplorationService sectorExplorationService,
      IMonumentService  monumentService,
      ILazyInject<IQuadrantService> quadrantService
    )
    {
      _balancing = balancing;
      _modifiers = modifiers;
      _behaviours = behaviours;
      _tileService = tileService;
      _mapShapeService = mapShapeService;
      _buildingService = buildingService;
      _fireLightClusterService = fireLightClusterService;
      _waterService = waterService;
      _agentService = agentService;
      _sectorService = sectorService;
      _sectorExplorationService = sectorExplorationService;
      _monumentService = monumentService;
      _quadrantService = quadrantService;
    }

    /// <summary>
    /// A new antelope starts unhurt: the balancing health is passed as both current and full
    /// health, and it starts with its balancing meat amount and no harvesters.
    /// </summary>
    public Antelope NewAntelope(int id, Position position)
    {
      var health = _balancing.Animals.Antelope.Health;
      var meat = _balancing.Animals.Antelope.AmountOfMeat;
      var animal = new Antelope(
        id,
        position,
        health,
        health,
        meat,
        Enumerable.Empty<int>()
      );
      // The context is made after the animal exists because both the Environment and the Context
      // hold the subject itself, and Initialize needs the finished behaviour.
      var context = CreateContext(animal);
      animal.Initialize(
        new ContextualizedBehaviour<Antelope>(_behaviours.AntelopeBehaviour, context)
      );
      return animal;
    }

    /// <summary>
    /// Restores a saved antelope with its stored health, meat, harvesters and animation. A missing
    /// CurrentMovement becomes null through the null-conditional call, and the stored position is
    /// turned back into a Position.
    /// </summary>
    public Antelope NewAntelope(AntelopeDto dto)
    {
      var animal = new Antelope(
        dto.Id,
        Position.Of(dto.Position),
        dto.Health,
        dto.FullHealth,
        dto.Meat,
        dto.Harvesters,
        dto.CurrentMovement?.ToModel(),
        dto.CurrentAnimation
      );
      var context = CreateContext(animal);
      animal.Initialize(
        new ContextualizedBehaviour<Antelope>(_behaviours.AntelopeBehaviour, context)
      );
      return animal;
    }

    /// <summary>
    /// Each call builds a new Environment around the subject, so no two animals share a context;
    /// the subject is also passed to the Context directly.
    /// </summary>
    private Context<T> CreateContext<T>(T subject)
      where T : class, ISubject =>
        new(
          new Environment<T>(
            subject,
            _tileService,
            _mapShapeService,
            _buildingService,
            _modifiers,
            _fireLightClusterService,
            _waterService,
            _agentService,
            _sectorService,
            _sectorExplorationService,
            _monumentService,
            _quadrantService.Value
          ),
          subject,
          _balancing,
          _modifiers
        );
  }
}
