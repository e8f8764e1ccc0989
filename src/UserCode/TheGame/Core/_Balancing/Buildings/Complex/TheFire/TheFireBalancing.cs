/*
 * Fire balancing that satisfies IHasLightEmittingBalancing by returning its serialized
 * lightEmission field through LightEmitting, and adds eclipse ritual settings. Renaming
 * lightEmission would change the field name the serializer stores it under.
 */
using RALVALOR.Core.Balancings.Buildings.Lightings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.TheFire
{
    [System.Serializable]
    public class TheFireBalancing : BuildingBalancing, IHasLightEmittingBalancing
    {
        public LightEmittingBalancing LightEmitting => lightEmission;

        [SerializeField]
        private LightEmittingBalancing lightEmission = new LightEmittingBalancing();

        public EclipseRitualBalancing EclipseRitual => eclipseRitual;

        [SerializeField]
        private EclipseRitualBalancing eclipseRitual = new EclipseRitualBalancing();
    }
}
