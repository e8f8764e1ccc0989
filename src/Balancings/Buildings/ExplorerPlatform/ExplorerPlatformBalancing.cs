/*
 * Explorer platform balancing: the shared building data plus a serialized task section,
 * initialized inline so a new instance already has one.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.ExplorerPlatform;

[Serializable]
public class ExplorerPlatformBalancing : BuildingBalancing
{
    [SerializeField]
    private ExplorerPlatformTaskBalancing task = new ExplorerPlatformTaskBalancing();

    public ExplorerPlatformTaskBalancing Task => task;
}
