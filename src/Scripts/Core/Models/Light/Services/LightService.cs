/*
 * Combines light from buildings, active agents and caravans onto the lightable of each tile. It
 * also pushes sunlight to every tile. Each tick and each load recompute fire and torch intensities
 * from scratch. Tiles lit in the previous pass are remembered, so that they can be zeroed and
 * committed once they fall dark. Sunlight is applied separately, whenever the sunlight service
 * signals a change. The Find methods report which sources light a given position, and with what
 * intensity.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Light
{
  public class LightService : ILightService, Time.ITickable, IPersistenceObserver, IInitializable
  {
    private readonly IBuildingService _buildingService;
    private readonly ITileService _tileService;
    private readonly ISunlightService _sunlightService;
    private readonly IAgentService _agentService;
    private readonly ICaravanService _caravanService;
    /// <summary>
    /// The lightables touched by the previous UpdateLightIntensities call. They form the baseline
    /// for clearing light that has gone.
    /// </summary>
    private ISet<ILightable> _lastLightables = new HashSet<ILightable>();

    [Inject]
    public LightService(IBuildingService buildingService,
                        ITileService tileService,
                        ISunlightService sunlightService,
                        IAgentService agentService,
                        ICaravanService caravanService)
    {
      _buildingService = buildingService;
      _tileService = tileService;
      _sunlightService = sunlightService;
      _agentService = agentService;
      _caravanService = caravanService;
    }

    /// <summary>
    /// The subscription is registered with AddToScene, not with a disposable owned by this service.
    /// </summary>
    public void Initialize() 
      => _sunlightService.OnSunLightIntensityChangedAsObservable()
                         .Subscribe(_ => UpdateSunlightIntensity())
                         .AddToScene();

    /// <summary>
    /// Positions without a tile report 0 instead of failing.
    /// </summary>
    public int GetLightAt(Position position) =>
      _tileService.Exists(position) ? _tileService.Get(position).Lightable.LightIntensity : 0;

    /// <summary>
    /// The building center is subtracted because LightIntensityOn expects an offset from the
    /// light's origin. Only buildings giving positive light are returned.
    /// </summary>
    public IEnumerable<KeyValuePair<IBuilding, int>> FindBuildingsLightEmittingOn(Position position) 
      => _buildingService.GetBuildingsOfType<IHasLightEmitting>()
        .Select(b => new 
                       { 
                         Building = b,  
                         LightIntensity = b.Light.LightIntensityOn(position - b.Center) 
                       })
        .Where(pair => pair.LightIntensity > 0)
        .Select(pair => new KeyValuePair<IBuilding, int>((IBuilding)pair.Building, pair.LightIntensity));
    
    /// <summary>
    /// Agents are measured from their current position through their torch. Agents whose torch
    /// gives 0 at that spot are left out.
    /// </summary>
    public IEnumerable<KeyValuePair<Agent, int>> FindAgentsLightEmittingOn(Position position) 
      => _agentService.ActiveAgents
                      .Select(b => new 
                                     { 
                                       Agent = b,  
                                       LightIntensity = b.Torch.LightOn(position - b.CurrentPosition) 
                                     })
                      .Where(pair => pair.LightIntensity > 0)
                      .Select(pair => new KeyValuePair<Agent, int>(pair.Agent, pair.LightIntensity));

    public IEnumerable<KeyValuePair<ICaravan, int>> FindCaravansLightEmittingOn(Position position) 
      => _caravanService.Caravans
                        .Select(caravan => new
                                  {
                                    Caravan = caravan,
                                    LightIntensity = caravan.Torch.LightOn(position - caravan.CurrentPosition)
                                  })
                        .Where(pair => pair.LightIntensity > 0)
                        .Select(pair => new KeyValuePair<ICaravan, int>(pair.Caravan, pair.LightIntensity));

    public void Tick(Time.Tick tick) => UpdateLightIntensities();
    public void OnLoaded() => UpdateLightIntensities();

    /// <summary>
    /// Sets the same sunlight value on every tile and commits each one, independently of the fire
    /// and torch pass.
    /// </summary>
    private void UpdateSunlightIntensity()
    {
      var sunLightIntensity = _sunlightService.LightIntensity;
      _tileService.Tiles.ForEach(tile =>
      {
        var lightable = tile.Lightable;
        lightable.SunLightIntensity = sunLightIntensity;
        lightable.Commit();
      });
    }

    private void UpdateLightIntensities()
    {
      // Previous values are cleared first, because the loops below add with +=. Without this,
      // light would accumulate across ticks.
      foreach (var lightable in _lastLightables)
      {
        lightable.FireLightIntensity = 0;
        lightable.TorchLightIntensity = 0;
      }
      var lightables = new HashSet<ILightable>();
      // Building light goes into FireLightIntensity, and overlapping sources sum. For example, two
      // fires giving 1 and 2 on one tile make 3.
      foreach (var building in _buildingService.GetBuildingsOfType<IHasLightEmitting>())
      foreach (var wearablePositionOffsetAndIntensity in building.Light.LightMap)
      {
        var position = wearablePositionOffsetAndIntensity.Key + building.Center;
        // Light offsets that fall off the map are dropped.
        if (!_tileService.Exists(position))
          continue;
        var lightable = _tileService.Get(position).Lightable;
        lightables.Add(lightable);
        lightable.FireLightIntensity += wearablePositionOffsetAndIntensity.Value;
      }
      // Agents and caravans both add into TorchLightIntensity, so a tile lit by both sums them.
      foreach (var agent in _agentService.ActiveAgents)
      foreach (var agentOffsetAndIntensity in agent.Torch.LightMap)
      {
        var position = agentOffsetAndIntensity.Key + agent.CurrentPosition;
        if (!_tileService.Exists(position))
          continue;
        var lightable = _tileService.Get(position).Lightable;
        lightables.Add(lightable);
        lightable.TorchLightIntensity += agentOffsetAndIntensity.Value;
      }
      foreach (var caravan in _caravanService.Caravans)
      foreach (var offsetAndIntensity in caravan.Torch.LightMap)
      {
        var position = offsetAndIntensity.Key + caravan.CurrentPosition;
        if (!_tileService.Exists(position))
          continue;
        var lightable = _tileService.Get(position).Lightable;
        lightables.Add(lightable);
        lightable.TorchLightIntensity += offsetAndIntensity.Value;
      }
      // Previously lit tiles that no source reached this pass stay at zero. They are added to the
      // set so that the commit below applies their darkening.
      foreach (var lightable in _lastLightables)
      {
        if (!lightables.Contains(lightable))
        {
          lightable.FireLightIntensity = 0;
          lightable.TorchLightIntensity = 0;
        }
        lightables.Add(lightable);
      }
      // Each touched lightable is committed once, after all sums are complete.
      foreach (var lightable in lightables)
        lightable.Commit();
      // This pass's set becomes the baseline for the next pass.
      _lastLightables = lightables;
    }
  }
}
