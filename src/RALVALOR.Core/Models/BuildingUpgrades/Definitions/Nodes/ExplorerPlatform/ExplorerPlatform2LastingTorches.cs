/*
 * Defines a tier-2 explorer platform upgrade with two integer effects on the task's torch: one on
 * light and one on radius. Both are registered under the same Type key in separate collections,
 * and GetModifications yields both collections in the same order.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.ExplorerPlatform;



[Serializable]

public class ExplorerPlatform2LastingTorches : BuildingUpgradeDefinition

{

    public ExplorerPlatform2LastingTorches() =>

        tier = TierId.Tier2;



    public override BuildingUpgradeType Type => BuildingUpgradeType.ExplorerPlatform2LastingTorches;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.ExplorerPlatform;



    /// <summary>
    /// Integer light amount with no initializer, so it is zero unless serialized data sets it;
    /// Apply passes it through unnegated.
    /// </summary>
    [SerializeField] int light;

    /// <summary>
    /// Integer radius amount that works the same way: zero unless set, and contributed as it is.
    /// </summary>
    [SerializeField] int radius;



    public override void Apply(Modifiers modifiers)

    {

        // Light and radius are separate collections, so each one needs its own Add here and its
        // own yield below.
        modifiers.Buildings.ExplorerPlatform.Task.Torch.LightModifications.Add(

            Type,

            () => light

        );

        modifiers.Buildings.ExplorerPlatform.Task.Torch.RadiusModifications.Add(

            Type,

            () => radius

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // These yields are in the same order as the Adds in Apply.
        yield return modifiers.Buildings.ExplorerPlatform.Task.Torch.LightModifications;

        yield return modifiers.Buildings.ExplorerPlatform.Task.Torch.RadiusModifications;

    }

}
