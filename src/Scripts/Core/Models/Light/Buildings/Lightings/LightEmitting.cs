/*
 * Runs a wood-burning light source for a building. It derives inner and outer light radii and
 * per-distance light intensity from balancing data and two modifier sets: the building's own set
 * and a set shared by all buildings. The constructor only stores the activatable and the storage.
 * Initialize must run before any radius, cost or light value is read, because those values
 * dereference the balancing and modifier fields it assigns. Initialize also subscribes to modifier
 * and wood changes. Each Tick refreshes forced inactivity and burns wood at the balancing
 * interval. When wood runs short or the light is forced inactive, Tick switches the light off.
 * Dispose ends the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UniRx;
using UnityEngine;
using static RALVALOR.Core.Models.ResourceStorages.ResourceStorageExtensions;

namespace RALVALOR.Core.Models.Light
{
  public class LightEmitting : ILightEmitting, ITickable, IDisposable
  {
    /// <summary>
    /// Raised on radius changes, on modifier changes, and on every Tick in which the light is
    /// active or has just been forced off.
    /// </summary>
    public event LightEmittingChangedHandler OnChanged;
    public event WoodConsumedHandler OnWoodConsumed;
    public event ModifiersChangedHandler OnModifiersChanged;
    
    private ILightEmittingBalancing _balancing;
    private LightEmittingModifiers _modifiers;
    private AllBuildingsLightEmittingModifiers _allBuildingsModifiers;
    /// <summary>
    /// Holds every Rx subscription made by Initialize, so that Dispose can end all of them
    /// together.
    /// </summary>
    private readonly CompositeDisposable _disposables = new CompositeDisposable();
    /// <summary>
    /// Kept within 1..MaxRadius by the Radius setter. The constructor starts it at 1 without
    /// checking.
    /// </summary>
    private int _radius;

    private readonly IResourceStorage _resourceStorage;
    private ModificationsContext _modificationsContext;

    public LightEmitting(IActivatable activatable, IResourceStorage resourceStorage)
    {
      Activatable = activatable;
      _resourceStorage = resourceStorage;
      _radius = 1;
    }

    public void Initialize(ILightEmittingBalancing balancing,
                           LightEmittingModifiers modifiers,
                           AllBuildingsLightEmittingModifiers allBuildingsModifiers,
                           ModificationsContext modificationsContext)
    {
      _balancing = balancing;
      _modifiers = modifiers;
      _allBuildingsModifiers = allBuildingsModifiers;
      _modificationsContext = modificationsContext;
      // Each call subscribes to all eight modification collections of one set. Any change in
      // either set raises both OnChanged and OnModifiersChanged.
      EmitEventOnChanged(_modifiers);
      EmitEventOnChanged(_allBuildingsModifiers);
      SubscribeToResourceChanges();
      // This must follow the field assignments above, because BurningCostInWood reads the
      // balancing and the modifiers. The light starts active only if the stock already covers one
      // burn at the current radius.
      Activatable.Active = _resourceStorage.Has(ResourceType.Wood, BurningCostInWood);
      // IsForcedInactive is still false here, because only Tick sets it. So until the first tick,
      // CanBeActivated depends only on wood.
      UpdateCanBeActivated();
    }

    /// <summary>
    /// Recomputes CanBeActivated whenever the wood stock changes, even while the light is off.
    /// </summary>
    private void SubscribeToResourceChanges() 
      => _resourceStorage.OnChangedAsObservable(ResourceType.Wood)
                         .Subscribe(_ => UpdateCanBeActivated())
                         .AddTo(_disposables);

    private void EmitEventOnChanged(LightEmittingModifiers modifiers)
    {
      modifiers.CostModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
      modifiers.CostRadiusOneModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
      modifiers.LightIntensityModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
      modifiers.ForcedInactivityModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
      modifiers.InnerRadiusOffsetModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
      modifiers.OuterRadiusOffsetModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
      modifiers.RadiusOffsetModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
      modifiers.RadiusMultiplierModifications
               .OnChangedAsObservable()
               .Subscribe(_ => NotifyModifierChanged())
               .AddTo(_disposables);
    }

    private void NotifyModifierChanged()
    {
      OnChanged?.Invoke();
      OnModifiersChanged?.Invoke();
    }

    public int Radius
    {
      get => _radius;
      set
      {
        // Out-of-range values are ignored silently. For example, with MaxRadius 3, setting 4
        // leaves the radius unchanged and raises no event.
        if (value < 1 || value > MaxRadius)
          return;
        var didChange = _radius != value;
        _radius = value;
        if (didChange)
          OnChanged?.Invoke();
      }
    }

    public int EffectiveRadius => Active ? Radius : 0;

    public bool CanIncrementRadius => Radius < MaxRadius;

    public bool CanDecrementRadius => Radius > 1;

    public int OuterRadius
    {
      get
      {
        if (!Active)
          return 0;
        // The level term scales with Radius and then adds the base. For example, Radius 2,
        // RadiusMultiplier 2 and OuterRadiusBase 3 give 2*2+3-1 = 6.
        var radiusBasedOnLevel = Radius * _balancing.RadiusMultiplier + _balancing.OuterRadiusBase - 1;
        // The two modifier multipliers combine additively around a neutral value of 1. For
        // example, 1.2 and 1.1 give 1.3, not 1.32. Then 6*1.3 = 7.8 rounds to 8 before the offsets
        // are added.
        var radiusMultiplier = _modifiers.RadiusMultiplier + _allBuildingsModifiers.RadiusMultiplier - 1;
        // RadiusOffset shifts both the inner and the outer radius, while OuterRadiusOffset shifts
        // only this one.
        var totalRadiusOffset = _modifiers.RadiusOffset + _allBuildingsModifiers.RadiusOffset
                                                        + _modifiers.OuterRadiusOffset +
                                                        _allBuildingsModifiers.OuterRadiusOffset;
        return Mathf.RoundToInt(radiusBasedOnLevel * radiusMultiplier)
               + totalRadiusOffset;
      }
    }

    /// <summary>
    /// Used only by CalculateLightIntensity to decide where the brighter inner zone ends. When the
    /// light is inactive it is 0, like OuterRadius.
    /// </summary>
    private int InnerRadius
    {
      get
      {
        if (!Active)
          return 0;
        // When IncrementInnerRadius is false, the level term is 0, so only the offsets set the
        // inner radius. Otherwise, InnerRadiusBase 1, Radius 2 and multiplier 2 give 1+4-1 = 4.
        var radiusBasedOnLevel = _balancing.IncrementInnerRadius
          ? _balancing.InnerRadiusBase + Radius * _balancing.RadiusMultiplier - 1
          : 0;
        var radiusMultiplier = _modifiers.RadiusMultiplier + _allBuildingsModifiers.RadiusMultiplier - 1;
        var totalRadiusOffset = _modifiers.RadiusOffset + _allBuildingsModifiers.RadiusOffset +
                                _modifiers.InnerRadiusOffset + _allBuildingsModifiers.InnerRadiusOffset;
        return Mathf.RoundToInt(radiusBasedOnLevel * radiusMultiplier)
               + totalRadiusOffset;
      }
    }

    public float BurningCostInWood => CalculateBurningCostsInWood(Radius);

    public IActivatable Activatable { get; }

    public bool Active => Activatable.Active;

    /// <summary>
    /// CostsInWood is indexed by radius-1, and the Radius setter keeps radius within 1..MaxRadius,
    /// the list length. At radius 1, the cost uses the general multiplier plus both radius-one
    /// multipliers' deviations from 1. For example, general 1.1, with radius-one values 1.0 and
    /// 0.5, gives 1.0+0.5+1.1-2 = 0.6.
    /// </summary>
    private float CalculateBurningCostsInWood(int radius)
    {
      var multiplier = _modifiers.CostMultiplier + _allBuildingsModifiers.CostMultiplier - 1;
      var multiplierOverride = _modifiers.CostRadiusOneMultiplier + _allBuildingsModifiers.CostRadiusOneMultiplier
                                                                  + multiplier - 2;
      return radius switch
      {
        0 => throw new ArgumentException("must not be zero", nameof(radius)),
        1 => _balancing.CostsInWood[0] * multiplierOverride,
        _ => _balancing.CostsInWood[radius - 1] * multiplier,
      };
    }

    /// <summary>
    /// Lists the modifications that currently match the context, the building's own first and then
    /// the all-buildings ones. The sibling properties below follow the same pattern for their own
    /// collections.
    /// </summary>
    public IEnumerable<Modification> BurningCostsInWoodModifications 
      => _modifiers.CostModifications.FindAllMatching(_modificationsContext)
                   .Concat(_allBuildingsModifiers.CostModifications.FindAllMatching(_modificationsContext));

    public IEnumerable<Modification> BurningCostsInWoodRadiusOneModifications 
      => _modifiers.CostRadiusOneModifications.FindAllMatching(_modificationsContext)
                   .Concat(_allBuildingsModifiers.CostRadiusOneModifications.FindAllMatching(_modificationsContext));

    public IEnumerable<Modification> IsForcedInactiveModifications
      => _modifiers.ForcedInactivityModifications.FindAllMatching(_modificationsContext)
                   .Concat(_allBuildingsModifiers.ForcedInactivityModifications.FindAllMatching(_modificationsContext));

    public IEnumerable<Modification> InnerRadiusModifications
      => _modifiers.InnerRadiusOffsetModifications.FindAllMatching(_modificationsContext)
                   .Concat(_allBuildingsModifiers.InnerRadiusOffsetModifications.FindAllMatching(_modificationsContext));

    public IEnumerable<Modification> OuterRadiusModifications
      => _modifiers.OuterRadiusOffsetModifications.FindAllMatching(_modificationsContext)
                   .Concat(_allBuildingsModifiers.OuterRadiusOffsetModifications.FindAllMatching(_modificationsContext));

    /// <summary>
    /// Forced inactivity is refreshed first, so that UpdateCanBeActivated in every branch sees the
    /// current value.
    /// </summary>
    public void Tick(Tick tick)
    {
      IsForcedInactive = _modifiers.IsForcedInactive || _allBuildingsModifiers.IsForcedInactive;
      if (!Active)
      {
        UpdateCanBeActivated();
        return;
      }
      if (IsForcedInactive)
      {
        Activatable.Active = false;
        UpdateCanBeActivated();
        OnChanged?.Invoke();
        return;
      }
      // Wood burns only on ticks that IsNthRound accepts for BurnIntervalInTicks. The other active
      // ticks only notify listeners.
      if (!tick.IsNthRound(BurnIntervalInTicks))
      {
        OnChanged?.Invoke();
        return;
      }
      var cost = BurningCostInWood;
      // Has is checked before consuming. The cost is still passed to RemoveUpTo when the stock is
      // short, and only afterwards is the light switched off.
      var hasEnoughResources = _resourceStorage.Has(ResourceType.Wood, cost);
      ConsumeWood(cost);
      if (!hasEnoughResources)
      {
        Activatable.Active = false;
        UpdateCanBeActivated();
      }
      OnChanged?.Invoke();
    }

    private void ConsumeWood(float amount)
    {
      // Whatever RemoveUpTo returns is reported to OnWoodConsumed, rather than the requested
      // amount.
      var consumed = _resourceStorage.RemoveUpTo(ResourceType.Wood, amount);
      OnWoodConsumed?.Invoke(consumed);
    }

    /// <summary>
    /// Activation needs enough wood for one burn at the current radius, and no forced inactivity
    /// from either modifier set.
    /// </summary>
    private void UpdateCanBeActivated() 
      => Activatable.CanBeActivated = EnoughWoodToActivate && !IsForcedInactive;

    public int BurnIntervalInTicks => _balancing.BurningIntervalInTicks;

    /// <summary>
    /// Each entry in CostsInWood is one radius level, so the list length is the largest allowed
    /// radius.
    /// </summary>
    public int MaxRadius => _balancing.CostsInWood.Count;

    public IEnumerable<KeyValuePair<Position, int>> LightMap
    {
      get
      {
        // Yields offsets from the origin, ring by ring, for distances 0 to OuterRadius-1. The
        // result is empty when the light is inactive, because OuterRadius is then 0. The intensity
        // is computed for each yielded position.
        for (var distanceFromOrigin = 0; distanceFromOrigin < OuterRadius; distanceFromOrigin++)
        foreach (var position in Position.Origin.AtDistance(distanceFromOrigin))
          yield return new KeyValuePair<Position, int>(position, CalculateLightIntensity(distanceFromOrigin));
      }
    }

    /// <summary>
    /// The position must be relative to the light's origin. LightService subtracts the building
    /// center before calling.
    /// </summary>
    public int LightIntensityOn(Position position) => CalculateLightIntensity(Position.Origin.DistanceTo(position));

    /// <summary>
    /// For example, with inner radius 2, outer radius 5 and no intensity offsets: distance 1 gives
    /// 2, distance 3 gives 1, and distance 5 gives 0. The general offset applies to both zones,
    /// while the inner offset applies only to the inner zone.
    /// </summary>
    private int CalculateLightIntensity(int distance)
    {
      var lightIntensityOffset = _modifiers.LightIntensityOffset + _allBuildingsModifiers.LightIntensityOffset;
      if (distance < InnerRadius)
      {
        var lightIntensityInnerRadiusOffset = _modifiers.LightIntensityInnerRadiusOffset
                                              + _allBuildingsModifiers.LightIntensityInnerRadiusOffset;
        return 2 + lightIntensityOffset + lightIntensityInnerRadiusOffset;
      }
      if (distance < OuterRadius)
        return 1 + lightIntensityOffset;
      return 0;
    }

    public void Dispose() => _disposables.Dispose();

    /// <summary>
    /// Compares the current stock with the cost of one burn at the current radius.
    /// </summary>
    public bool EnoughWoodToActivate 
      => _resourceStorage.Amount(ResourceType.Wood) >= CalculateBurningCostsInWood(Radius);

    /// <summary>
    /// Set only in Tick, from either modifier set.
    /// </summary>
    public bool IsForcedInactive { get; private set; }

  }
}
