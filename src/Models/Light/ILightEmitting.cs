/*
 * A light source component that ticks and can be disposed. It has a settable Radius beside the
 * read-only EffectiveRadius, OuterRadius and MaxRadius, a wood burning cost and a burn interval in
 * ticks. It publishes a LightMap of position-to-intensity pairs. Initialize receives its
 * balancing, its own modifiers, the modifiers for all buildings and a modifications context. The
 * Modification lists expose what feeds the cost, forced inactivity and the radii.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Light
{
    public interface ILightEmitting : ITickable, IDisposable
    {
        event LightEmittingChangedHandler OnChanged;
        event WoodConsumedHandler OnWoodConsumed;
        event ModifiersChangedHandler OnModifiersChanged;
        /// <summary>
        /// Radius can be set directly. CanIncrementRadius and CanDecrementRadius are separate
        /// flags, and EffectiveRadius is a distinct value.
        /// </summary>
        int Radius { get; set; }
        int EffectiveRadius { get; }
        bool CanIncrementRadius { get; }
        bool CanDecrementRadius { get; }
        int OuterRadius { get; }
        float BurningCostInWood { get; }
        IActivatable Activatable { get; }
        /// <summary>
        /// Active and IsForcedInactive are both exposed, alongside the Activatable component.
        /// </summary>
        bool Active { get; }
        IEnumerable<Modification> BurningCostsInWoodModifications { get; }
        IEnumerable<Modification> BurningCostsInWoodRadiusOneModifications { get; }
        IEnumerable<Modification> IsForcedInactiveModifications { get; }
        IEnumerable<Modification> InnerRadiusModifications { get; }
        IEnumerable<Modification> OuterRadiusModifications { get; }
        int BurnIntervalInTicks { get; }
        int MaxRadius { get; }
        IEnumerable<KeyValuePair<Position, int>> LightMap { get; }
        bool EnoughWoodToActivate { get; }
        bool IsForcedInactive { get; }
        /// <summary>
        /// Supplies balancing and modifiers through this call rather than the constructor.
        /// </summary>
        void Initialize(ILightEmittingBalancing balancing, LightEmittingModifiers modifiers,
            AllBuildingsLightEmittingModifiers allBuildingsModifiers, ModificationsContext modificationsContext);
        /// <summary>
        /// Returns an int intensity for one position, the same type as the values in LightMap.
        /// </summary>
        int LightIntensityOn(Position position);
    }
}
