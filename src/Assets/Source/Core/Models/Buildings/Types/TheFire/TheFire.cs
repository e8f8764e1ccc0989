/*
 * Fire building that owns a light emitter and an eclipse ritual, both assigned from outside. Each
 * tick runs the base tick, then the light, then the ritual. Initialize sets up the base building
 * and then the ritual from the fire-specific balancing. Its snapshot records the light radius.
 */
using RALVALOR.Core.Models.EclipseRituals;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class TheFire : Building, IHasLightEmitting, IHasNightHornAutomationControlBuilding,IEclipseRitualBuilding
    {
        public ILightEmitting Light { get; set; }

        public override BuildingType Type => BuildingType.TheFire;

        public override void Tick(Tick tick)
        {
            base.Tick(tick);

            // Light and EclipseRitual are dereferenced every tick, so both must be set before
            // ticking starts.
            Light.Tick(tick);
            EclipseRitual.Tick(tick);
        }

        public override void Initialize(
            Balancings.Buildings.IBuildingBalancing balancing,
            Balancings.Buildings.BuildingModifiers modifiers,
            Balancings.Buildings.AllBuildingsModifiers allBuildingsModifiers,
            Modifications.ModificationsContext modificationsContext
        )
        {
            base.Initialize(balancing, modifiers, allBuildingsModifiers, modificationsContext);

            // The cast throws InvalidCastException if the balancing is not the fire-specific type.
            // EclipseRitual must be assigned before Initialize.
            EclipseRitual.Initialize(((Balancings.Buildings.TheFire.TheFireBalancing) balancing).EclipseRitual);
        }

        public TheFireDto ToDto() =>
            new TheFireDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Light.Radius
            );

        public IEclipseRitual EclipseRitual { get; set; }
    }
}
