/*
 * Tick duration and damage of a single stab for the locust hive task; both default to 1.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.HuntersHall;

[Serializable]
public class HuntersHallKillLocustHivesTaskBalancing
{
    [SerializeField]
    private int stabbingDurationInTicks = 1;
    [SerializeField]
    private int stabbingDamage = 1;

    public int StabbingDurationInTicks => stabbingDurationInTicks;
    public int StabbingDamage => stabbingDamage;
}
