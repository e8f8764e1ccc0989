/*
 * Holds the tribe growth threshold, default 50, and the hourly growth base value, default 0.1.
 */
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.TribeGrowth
{
  [System.Serializable]
  public class TribeGrowthBalancing
  {
    public int Threshold => threshold;
    public float HourlyGrowthBaseValue => hourlyGrowthBaseValue;

    [SerializeField]
    private int threshold = 50;

    [SerializeField]
    private float hourlyGrowthBaseValue = 0.1f;
  }
}
