/*
 * Derives the time of day from the tick service's current hour, and the sun's light intensity and
 * angles from the tick's position within a 480-unit cycle. Initialize, OnLoaded and every Tick
 * recompute the time of day. The TimeOfDay setter raises both events only when the band actually
 * changes. A subscription to the sunlight offset modifications raises the intensity event on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using UniRx;
using UnityEngine;
using Zenject;
using ITickService = RALVALOR.Core.Time.ITickService;
using static RALVALOR.Core.Modifications.ModificationsExtensions;
using static RALVALOR.Core.Util.UniRx.SceneDisposableExtensions;

namespace RALVALOR.Core.Models.Light
{
  public class SunlightService : ISunlightService, Time.ITickable, IInitializable, IPersistenceObserver
  {
    public event TimeOfDayChangedHandler OnTimeOfDayChanged;
    public event SunLightIntensityChangedHandler OnLightIntensityChanged;
    
    private readonly ITickService _tickService;
    private readonly Modifiers _modifiers;
    private TimeOfDay _timeOfDay;

    [Inject]
    public SunlightService(ITickService tickService,
                           Modifiers modifiers)
    {
      _tickService = tickService;
      _modifiers = modifiers;
    }

    public void Initialize()
    {
      UpdateTimeOfDay();
      ReactOnOffsetModificationChanges();
    }

    /// <summary>
    /// Ties the subscription to the scene's lifetime and notifies listeners when offsets change
    /// while the time-of-day band stays the same.
    /// </summary>
    private void ReactOnOffsetModificationChanges()
      => _modifiers.Light.SunlightOffsetModifications
                         .OnChangedAsObservable()
                         .Subscribe(_ => OnLightIntensityChanged?.Invoke(LightIntensity))
                         .AddToScene();

    public void OnLoaded() 
      => UpdateTimeOfDay();
    
    public void Tick(Time.Tick tick) => UpdateTimeOfDay();

    /// <summary>
    /// Bands without intensity report 0, so the sunlight offset cannot raise light in those bands.
    /// </summary>
    public int LightIntensity 
      => TimeOfDay.HasLightIntensity() 
           ? TimeOfDay.ToLightIntensity() + _modifiers.Light.SunlightOffset
           : 0;

    /// <summary>
    /// Mirrors LightIntensity: offsets are listed only when they actually count toward the
    /// intensity.
    /// </summary>
    public IEnumerable<Modification> LightIntensityModifications
      => TimeOfDay.HasLightIntensity() ? _modifiers.Light.SunlightOffsetModifications.FindAll(true) : Enumerable.Empty<Modification>();

    /// <summary>
    /// Takes the position within the 480-unit cycle; positions up to 100 clamp to 0 and positions
    /// from 460 clamp to 1.
    /// </summary>
    public float SunAngleY => Mathf.Clamp((CurrentTick.RoundWithFraction % 480 - 100) / 360, 0, 1f);
    public float SunAngleX
    {
      get
      {
        // Forms a triangle: rising from 0 at 100 to 1 at 280, then falling back to 0 at 460 (for
        // example, (280 - 100) * 2 / 360 = 1).
        if (CurrentTick.RoundWithFraction % 480 >= 280)
          return Mathf.Clamp((-CurrentTick.RoundWithFraction % 480 + 460) * 2 / 360, 0, 1f);
        return Mathf.Clamp((CurrentTick.RoundWithFraction % 480 - 100) * 2 / 360, 0, 1f);
      }
    }
    
    public TimeOfDay TimeOfDay
    {
      get => _timeOfDay;
      private set
      {
        // Compares before assigning so that repeated ticks within the same band raise no events.
        var didChange = _timeOfDay != value;
        _timeOfDay = value;
        if (didChange)
        {
          OnTimeOfDayChanged?.Invoke(value);
          OnLightIntensityChanged?.Invoke(LightIntensity);
        }
      }
    }

    /// <summary>
    /// For example, hour 22 gives Sunset, and 23 or 3 gives Night; the Night test also catches any
    /// hour of 23 or above and any negative hour.
    /// </summary>
    public TimeOfDay GetTimeOfDay(int hour) => hour switch
    {
      var _ when IsIn(TimeOfDay.Night, hour) => TimeOfDay.Night,
      var _ when IsIn(TimeOfDay.Dawn, hour) => TimeOfDay.Dawn,
      var _ when IsIn(TimeOfDay.Day, hour) => TimeOfDay.Day,
      var _ when IsIn(TimeOfDay.Sunset, hour) => TimeOfDay.Sunset,
      _ => throw new ArgumentException("invalid", nameof(hour)),
    };

    private void UpdateTimeOfDay() => TimeOfDay = GetTimeOfDay(_tickService.Tick.Hours);

    private Time.Tick CurrentTick => _tickService.Tick;
    
    private static bool IsIn(TimeOfDay timeOfDay, int hour) => timeOfDay switch
    {
      TimeOfDay.Day => hour >= 7 && hour < 21,
      TimeOfDay.Sunset => hour >= 21 && hour < 23,
      TimeOfDay.Night => hour >= 23 || hour < 5,
      TimeOfDay.Dawn => hour >= 5 && hour < 7,
      _ => throw new ArgumentOutOfRangeException(nameof(timeOfDay), timeOfDay, null),
    };
  }

}
