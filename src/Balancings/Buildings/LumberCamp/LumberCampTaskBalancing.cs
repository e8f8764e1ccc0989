/*
 * Lumber camp task timings and yields as integers. With the defaults, a conversion batch of 2 logs
 * at 5 wood per log amounts to 10 wood.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.LumberCamp;

[Serializable]
public class LumberCampTaskBalancing
{
    [SerializeField]
    private int chopTreeTicks = 10;
    [SerializeField]
    private int numberOfTreesPerChop = 1;
    [SerializeField]
    private int numberOfWoodPerLog = 5;
    [SerializeField]
    private int numberOfLogsConvertedAtOnce = 2;
    [SerializeField]
    private int convertLogToWoodTicks = 10;

    public int ChopTreeTicks => chopTreeTicks;
    public int NumberOfTreesPerChop => numberOfTreesPerChop;
    public int NumberOfWoodPerLog => numberOfWoodPerLog;
    public int NumberOfLogsConvertedAtOnce => numberOfLogsConvertedAtOnce;
    public int ConvertLogToWoodTicks => convertLogToWoodTicks;
}
