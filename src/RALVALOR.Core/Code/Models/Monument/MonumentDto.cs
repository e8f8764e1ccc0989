/*
 * Holds a monument's saved state as plain serializable data: the center as an int array, plus the
 * district, pillar, district activity, altar, sacrifice and scaffold DTOs. Monument.ToDto fills it
 * through the full constructor, and Monument.InitializeFromDto reads it back through the read-only
 * properties.
 */
using System;
using RALVALOR.Core.Models.Monument.Altar;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Pillars;
using RALVALOR.Core.Models.Monument.Scaffolds;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument {
    [Serializable]
    public class MonumentDto : IDto {
        /// <summary>
        /// The fields are private but marked with SerializeField so Unity's serializer still writes
        /// and reads them; the properties below only expose them.
        /// </summary>
        [SerializeField]
        private int[] center;
        
        [SerializeField]
        private MonumentDistrictDto[] districts;
        
        [SerializeField]
        private MonumentPillarsDto pillars;
        
        [SerializeField]
        private DistrictActivityDto districtActivity;
        
        [SerializeField]
        private MonumentAltarDto altar;
        
        [SerializeField]
        private MonumentSacrificeDto sacrifice;

        [SerializeField]
        private MonumentScaffoldDto[] scaffolds;
        
        /// <summary>
        /// Leaves every field at its default, for code that creates an empty instance and fills it
        /// by serialization.
        /// </summary>
        public MonumentDto() {
        }

        public MonumentDto(int[] center, MonumentDistrictDto[] districts, MonumentPillarsDto pillars, DistrictActivityDto districtActivity, MonumentAltarDto altar, MonumentSacrificeDto sacrifice, MonumentScaffoldDto[] scaffolds) {
            this.center = center;
            this.districts = districts;
            this.pillars = pillars;
            this.districtActivity = districtActivity;
            this.altar = altar;
            this.sacrifice = sacrifice;
            this.scaffolds = scaffolds;
        }

        public int[] Center => center;
        public MonumentDistrictDto[] Districts => districts;
        public MonumentPillarsDto Pillars => pillars;
        public DistrictActivityDto DistrictActivity => districtActivity;
        public MonumentAltarDto Altar => altar;
        public MonumentSacrificeDto Sacrifice => sacrifice;
        public MonumentScaffoldDto[] Scaffolds => scaffolds;
    }
}
