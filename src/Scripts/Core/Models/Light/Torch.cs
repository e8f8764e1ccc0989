/*
 * Models a light source that reads its radius and intensity through delegates on every query, so
 * it follows its owner's changing state. It lights every distance below the radius with the same
 * intensity.
 */
using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Light
{
  public class Torch : ITorch
  {
    private readonly Func<int> _lightRadiusFunc;
    private readonly Func<int> _lightFunc;

    public Torch(Func<int> lightRadiusFunc, Func<int> lightFunc)
    {
      _lightRadiusFunc = lightRadiusFunc;
      _lightFunc = lightFunc;
    }

    public IEnumerable<KeyValuePair<Position, int>> LightMap
    {
      get
      {
        var radius = _lightRadiusFunc.Invoke();
        var light = _lightFunc.Invoke();
        // Both delegates are invoked once per enumeration. A zero radius or zero light yields
        // nothing.
        if (radius == 0)
          yield break;
        if (light == 0)
          yield break;
        for (var distanceFromOrigin = 0; distanceFromOrigin < radius; distanceFromOrigin++)
        foreach (var position in Position.Origin.AtDistance(distanceFromOrigin))
          yield return new KeyValuePair<Position, int>(position, light);
      }
    }

    public int LightOn(Position position)
    {
      var radius = _lightRadiusFunc.Invoke();
      // Distances at or beyond the radius give 0. For example, with radius 3, distance 2 gets the
      // light and distance 3 gets 0.
      if (position.DistanceTo(Position.Origin) >= radius)
        return 0;
      return _lightFunc.Invoke();
    }
  }
}
