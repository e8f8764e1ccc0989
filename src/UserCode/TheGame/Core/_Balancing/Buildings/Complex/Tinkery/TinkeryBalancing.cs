/*
 * Tinkery balancing and modifiers, each adding a task object created by its initializer to the
 * shared building base. The modifiers' task carries the research-to-influence conversion.
 */
using UnityEngine;


using NaughtyAttributes;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.Tinkery
{
    [System.Serializable]
    public class TinkeryBalancing : BuildingBalancing
    {
        public TinkeryTaskBalancing Task => task;

        [SerializeField]
        private TinkeryTaskBalancing task = new TinkeryTaskBalancing();
    }

    [System.Serializable]
    public class TinkeryModifiers : BuildingModifiers
    {
        public TinkeryTaskModifiers Task => task;

        [SerializeField]
        private TinkeryTaskModifiers task = new TinkeryTaskModifiers();

        /// <summary>
        /// Binds the building-level modifiers to BuildingType.Tinkery, while the task binds itself
        /// separately.
        /// </summary>
        public TinkeryModifiers() : base(BuildingType.Tinkery) { }
    }
}
