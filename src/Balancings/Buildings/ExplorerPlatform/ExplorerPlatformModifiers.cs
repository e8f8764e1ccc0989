/*
 * Explorer platform modifiers: tags the shared building modifiers with the ExplorerPlatform
 * building type and nests the task-level modifiers, which carry the same type.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.ExplorerPlatform;

[Serializable]
public class ExplorerPlatformModifiers : BuildingModifiers
{
    [SerializeField]
    private ExplorerPlatformTaskModifiers task = new ExplorerPlatformTaskModifiers();

    public ExplorerPlatformModifiers() : base(BuildingType.ExplorerPlatform)
    {
    }

    public ExplorerPlatformTaskModifiers Task => task;
}
