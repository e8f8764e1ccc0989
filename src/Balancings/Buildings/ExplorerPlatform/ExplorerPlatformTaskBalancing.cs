/*
 * Tick-based timing for the explorer platform task; with the defaults, the 240-tick exploring
 * duration spans exactly twelve 20-tick interruption intervals.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.ExplorerPlatform;

[Serializable]
public class ExplorerPlatformTaskBalancing
{
    [SerializeField]
    private int exploringDurationInTicks = 240;
    [SerializeField]
    private int exploringInterruptionIntervalTicks = 20;

    public int ExploringDurationInTicks => exploringDurationInTicks;
    public int ExploringInterruptionIntervalTicks => exploringInterruptionIntervalTicks;
}
