/*
 * Holds a serialized amount for each resource type and exposes it as an IResources, looked up by
 * ResourceType through Amount.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Balancings
{
  [Serializable]
  public class ResourcesBalancing : IResources
  {
    [SerializeField]
    private int wood;

    [SerializeField]
    private int food;

    [SerializeField]
    private int stone;

    [SerializeField]
    private int copper;

    [SerializeField]
    private int influence;

    [SerializeField]
    private int researchPoints;

    [SerializeField]
    private int greenMedicineCost;

    [SerializeField]
    private int yellowMedicineCost;

    [SerializeField]
    private int redMedicineCost;

    /// <summary>
    /// Maps a resource type to its integer field and widens it to float. For example, a wood field
    /// of 25 returns 25f. A type without an arm returns 0, the same as an unset field.
    /// </summary>
    public float Amount(ResourceType type) =>
      type switch
      {
        ResourceType.Wood => wood,
        ResourceType.Stone => stone,
        ResourceType.Food => food,
        ResourceType.Copper => copper,
        ResourceType.Influence => influence,
        ResourceType.ResearchPoints => researchPoints,
        ResourceType.GreenMedicine => greenMedicineCost,
        ResourceType.YellowMedicine => yellowMedicineCost,
        ResourceType.RedMedicine => redMedicineCost,
        _ => 0
      };
  }
}
