/*
 * Ties a tier id to its resource costs and exposes both as an ITierDefinition.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Tiers
{
  [Serializable]
  public class GameTierBalancing : ITierDefinition
  {
    public TierId Tier => tier;

    public IResources Costs => costs;

    [SerializeField]
    private TierId tier;
    
    [SerializeField]
    private ResourcesBalancing costs;
  }
}
