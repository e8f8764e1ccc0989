/*
 * Runs a building that emits light: each tick performs the base building logic and then advances
 * its light emitter, and ToDto saves the light's current radius along with the base fields.
 */
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class OutpostFire : Building, IHasLightEmitting
    {
        /// <summary>
        /// Assigned from outside. Tick and ToDto both dereference it, so it must be set before
        /// either one runs.
        /// </summary>
        public ILightEmitting Light { get; set; }

        public override BuildingType Type => BuildingType.OutpostFire;

        public override void Tick(Tick tick)
        {
            base.Tick(tick);
            Light.Tick(tick);
        }

        public OutpostFireDto ToDto()
        {
            return new OutpostFireDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Light.Radius);
        }
    }

    [System.Serializable]
    public class OutpostFireDto : BuildingDto
    {
        [UnityEngine.SerializeField] private int lightRadius;
        public int LightRadius => lightRadius;

        /// <summary>
        /// The parameterless constructor lets the deserializer create the object before Unity fills
        /// lightRadius.
        /// </summary>
        public OutpostFireDto() : base()
        {
        }

        public OutpostFireDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            int lightRadius) : base(id, center,
            quadrantId, active, placedAtTick)
        {
            this.lightRadius = lightRadius;
        }
    }
}
