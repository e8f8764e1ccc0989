/*
 * Building contracts. BuildingType numbers the building kinds, and IBuilding is the tickable,
 * positionable, focusable model that buildings are accessed through. The factory creates buildings
 * either from a BuildingType or from a generic type, and the repository exposes typed
 * sub-repositories. The destroyed and selected delegates pass IBuilding objects to handlers, and
 * the selection callback receives both the previous and the new building.
 */
using System;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
  public delegate void BuildingDestroyedHandler(IBuilding building);

  public delegate void BuildingSelectedHandler(IBuilding previouslySelectedBuilding, IBuilding selectedBuilding);

  /// <summary>
  /// Values run contiguously from 1 to 23, with none at 0, so default(BuildingType) names no
  /// building.
  /// </summary>
  public enum BuildingType
  {
    Beacon = 1,
    CropFarm = 2,
    CropField = 3,
    ExplorerPlatform = 4,
    Granary = 5,
    GreenMedicineFarm = 6,
    HuntersHall = 7,
    LumberCamp = 8,
    RedMedicineFarm = 9,
    SpiritLodge = 10,
    Stockpile = 11,
    StonePit = 12,
    Tent = 13,
    TheFire = 14,
    Tinkery = 15,
    YellowMedicineFarm = 16,
    OutpostFire = 17,
    TradePost = 18,
    CopperOreMine = 19,
    CopperFurnace = 20,
    Excavation = 21,
    FloodBarrier = 22,
    ShepherdsGateway = 23,
  }

  public delegate void DestroyedHandler();

  public interface IActivatableBuilding
  {
    IActivatable Activatable { get; }
  }

  public interface IBuilding
  : ITickable,
    IPositionable,
    Environments.IPositionRestriction,
    IFocusable
  {
    event DestroyedHandler OnDestroyed;
    event PlacedHandler OnPlaced;
    ITaggable Tags { get; }

    void Destroy();

    void Place();

    BuildingType Type { get; }

    QuadrantId QuadrantId { get; set; }

    int PlacedAtTick { get; set; }

    IWater Water { get; set; }
    
    Balancings.Buildings.BuildingModifiers Modifiers { get; }
    
    /// <summary>
    /// Initialize receives the balancing, the per-building and all-buildings modifiers, and a
    /// ModificationsContext in one call. Modifiers and ModificationsContext are also exposed as
    /// read-only properties of the same types.
    /// </summary>
    void Initialize(
      Balancings.Buildings.IBuildingBalancing balancing,
      Balancings.Buildings.BuildingModifiers modifiers,
      Balancings.Buildings.AllBuildingsModifiers allBuildingsModifiers,
      ModificationsContext modificationsContext
    );
    
    System.Collections.Generic.IEnumerable<Position> ExploredPositions { get; }
    
    int NumberOfAssignableAgents { get; }

    IActivatable Activatable { get; }

    /// <summary>
    /// Active is a settable bool, while IsActuallyActive is a separate IObservable&lt;bool&gt;.
    /// Code that needs changes over time subscribes to IsActuallyActive instead of reading Active.
    /// </summary>
    bool Active { get; set; }

    IObservable<bool> IsActuallyActive { get; }

    int Id { get; set; }
    ModificationsContext ModificationsContext { get; }
  }

  public interface IBuildingFactory
  {
    IBuilding Create(BuildingType type, QuadrantId quadrantId);

    /// <summary>
    /// The generic overload fixes the building class through its type parameter and takes a center,
    /// a quadrant that defaults to Center, and a nullable id that defaults to null. The other
    /// overload picks the kind from a BuildingType value and returns only the IBuilding interface.
    /// </summary>
    TType Create<TType>(
      Position center,
      QuadrantId quadrantId = QuadrantId.Center,
      int? id = null
    ) where TType : IBuilding;
  }

  /// <summary>
  /// Besides NextId and RemoveAll, this has one sub-repository property named after each of the 23
  /// BuildingType members, so the list follows the enum one to one.
  /// </summary>
  public interface IBuildingRepository : Persistence.IRepository
  {
    int NextId { get; set; }
    void RemoveAll();
    IBeaconRepository Beacons { get; }
    ICopperFurnaceRepository CopperFurnaces { get; }
    ICopperOreMineRepository CopperOreMines { get; }
    ICropFarmRepository CropFarms { get; }
    ICropFieldRepository CropFields { get; }
    IExcavationRepository Excavations { get; }
    IExplorerPlatformRepository ExplorerPlatforms { get; }
    IFloodBarrierRepository FloodBarriers { get; }
    IGranaryRepository Granaries { get; }
    IGreenMedicineFarmRepository GreenMedicineFarms { get; }
    IHuntersHallRepository HuntersHalls { get; }
    ILumberCampRepository LumberCamps { get; }
    IOutpostFireRepository OutpostFires { get; }
    IRedMedicineFarmRepository RedMedicineFarms { get; }
    IShepherdsGatewayRepository ShepherdsGateways { get; }
    ISpiritLodgeRepository SpiritLodges { get; }
    IStockPileRepository Stockpiles { get; }
    IStonePitRepository StonePits { get; }
    ITentRepository Tents { get; }
    ITheFireRepository TheFires { get; }
    ITinkeryRepository Tinkeries { get; }
    ITradePostRepository TradePosts { get; }
    IYellowMedicineFarmRepository YellowMedicineFarms { get; }
  }
}
