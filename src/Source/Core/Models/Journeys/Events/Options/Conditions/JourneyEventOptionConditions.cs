/*
 * Holds one serialized instance of each concrete option condition and hands them out through the
 * IJourneyEventOptionConditions properties that GetCondition reads by id. Each property returns
 * its field directly, so every option that names the same id shares one object and therefore one
 * threshold, such as minGreenMedicine or minNeed. The Header attributes only group the fields in
 * the Unity inspector into Explorers, Needs, Basic Resources, Medicine and Journey Items.
 */
using System;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.BasicResources;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Explorers;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.JourneyItems;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Medicine;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Needs;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions
{
    [Serializable]
    public class JourneyEventOptionConditions : IJourneyEventOptionConditions
    {
        /// <summary>
        /// Properties return the stored object itself, not a new one, so a change to that object's
        /// settings is seen by every caller.
        /// </summary>
        public IJourneyEventOptionCondition AtLeastTwoExplorers => atLeastTwoExplorers;
        public IJourneyEventOptionCondition AtLeastThreeExplorers => atLeastThreeExplorers;
        public IJourneyEventOptionCondition AtMostTwoExplorers => atMostTwoExplorers;

        /// <summary>
        /// These four back the ids that IsNeedRelated marks; for example, HighSleepNeed passes once
        /// the sleep need reaches that object's minNeed.
        /// </summary>
        public IJourneyEventOptionCondition HighSleepNeed => highSleepNeed;
        public IJourneyEventOptionCondition HighFoodNeed => highFoodNeed;
        public IJourneyEventOptionCondition HighSocialNeed => highSocialNeed;
        public IJourneyEventOptionCondition HighSpiritualNeed => highSpiritualNeed;

        public IJourneyEventOptionCondition LotsOfWood => lotsOfWood;
        public IJourneyEventOptionCondition LotsOfFood => lotsOfFood;
        public IJourneyEventOptionCondition SmallAmountOfFood => smallAmountOfFood;
        public IJourneyEventOptionCondition SmallAmountOfWood => smallAmountOfWood;
        public IJourneyEventOptionCondition HasMaxOfFood => hasMaxOfFood;
        public IJourneyEventOptionCondition HasMaxOfWood => hasMaxOfWood;
        public IJourneyEventOptionCondition SmallAmountOfStone => smallAmountOfStone;

        /// <summary>
        /// Each medicine condition carries its own threshold; HasGreenMedicine, for example, passes
        /// with at least minGreenMedicine green medicine in the inventory.
        /// </summary>
        public IJourneyEventOptionCondition HasGreenMedicine => hasGreenMedicine;
        public IJourneyEventOptionCondition HasYellowMedicine => hasYellowMedicine;
        public IJourneyEventOptionCondition HasRedMedicine => hasRedMedicine;

        public IJourneyEventOptionCondition HasAnyJourneyItem => hasAnyJourneyItem;

        /// <summary>
        /// Each field starts as a new() instance, so a freshly created container has working
        /// conditions with their default thresholds before anything is tuned in the inspector.
        /// </summary>
        [UnityEngine.Header("Explorers")]
        [SerializeField]
        private AtLeastTwoExplorersJourneyEventOptionCondition atLeastTwoExplorers = new();
        [SerializeField]
        private AtLeastThreeExplorersJourneyEventOptionCondition atLeastThreeExplorers = new();
        [SerializeField]
        private AtMostTwoExplorersJourneyEventOptionCondition atMostTwoExplorers = new();

        [UnityEngine.Header("Needs")]
        [SerializeField]
        private HighSleepNeedEventOptionCondition highSleepNeed = new();
        [SerializeField]
        private HighFoodNeedEventOptionCondition highFoodNeed = new();
        [SerializeField]
        private HighSocialNeedEventOptionCondition highSocialNeed = new();
        [SerializeField]
        private HighSpiritualNeedEventOptionCondition highSpiritualNeed = new();

        [UnityEngine.Header("Basic Resources")]
        [SerializeField]
        private LotsOfWoodJourneyEventOptionCondition lotsOfWood = new();
        [SerializeField]
        private LotsOfFoodJourneyEventOptionCondition lotsOfFood = new();
        [SerializeField]
        private SmallAmountOfFoodJourneyEventOptionCondition smallAmountOfFood = new();
        [SerializeField]
        private SmallAmountOfWoodJourneyEventOptionCondition smallAmountOfWood = new();
        [SerializeField]
        private HasMaxOfFoodJourneyEventOptionCondition hasMaxOfFood = new();
        [SerializeField]
        private HasMaxOfWoodJourneyEventOptionCondition hasMaxOfWood = new();
        [SerializeField]
        private SmallAmountOfStoneJourneyEventOptionCondition smallAmountOfStone = new();

        /// <summary>
        /// This group is what GetCondition returns for HasGreenMedicine, HasYellowMedicine and
        /// HasRedMedicine.
        /// </summary>
        [UnityEngine.Header("Medicine")]
        [SerializeField]
        private HasGreenMedicineJourneyEventOptionCondition hasGreenMedicine = new();
        [SerializeField]
        private HasYellowMedicineJourneyEventOptionCondition hasYellowMedicine = new();
        [SerializeField]
        private HasRedMedicineJourneyEventOptionCondition hasRedMedicine = new();

        /// <summary>
        /// Has no threshold of its own beyond isBlue; it passes whenever the journey item count is
        /// above zero.
        /// </summary>
        [UnityEngine.Header("Journey Items")]
        [SerializeField]
        private HasAnyJourneyItemJourneyEventOptionCondition hasAnyJourneyItem = new();
    }
}
