/*
 * Serialized base values for a light-emitting building: inner and outer radius bases, a radius
 * multiplier, a burn interval in ticks and a list of wood costs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Lightings;

[Serializable]
public class LightEmittingBalancing : ILightEmittingBalancing
{
    [SerializeField]
    private int innerRadiusBase = 3;
    [SerializeField]
    private int outerRadiusBase = 7;
    [SerializeField]
    private int radiusMultiplier = 1;
    [SerializeField]
    private bool incrementInnerRadius;
    [SerializeField]
    private int burningIntervalInTicks = 20;
    /// <summary>
    /// Six entries by default. CostsInWood returns this same list, so changes made through it alter
    /// the balancing's own data.
    /// </summary>
    [SerializeField]
    private List<int> costsInWood = new List<int> {2, 4, 8, 16, 24, 40};

    public int InnerRadiusBase => innerRadiusBase;
    public int OuterRadiusBase => outerRadiusBase;
    public int RadiusMultiplier => radiusMultiplier;
    public bool IncrementInnerRadius => incrementInnerRadius;
    public int BurningIntervalInTicks => burningIntervalInTicks;
    public IList<int> CostsInWood => costsInWood;
}
