/*
 * Holds the starting tolerance value and the base influence cost of changing tolerance. Both are
 * serialized and read through getter-only properties.
 */
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Tolerance
{
  [System.Serializable]
  public class ToleranceBalancing
  {
    [SerializeField]
    private int toleranceToStartWith;

    [SerializeField]
    private int toleranceChangeInfluenceBaseCosts;

    public int ToleranceToStartWith => toleranceToStartWith;
    public int ToleranceChangeInfluenceBaseCosts => toleranceChangeInfluenceBaseCosts;
  }
}
