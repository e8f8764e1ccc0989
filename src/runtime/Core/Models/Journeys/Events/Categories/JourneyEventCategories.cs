/*
 * Holds one serialized instance of each journey event category and exposes a default category plus
 * the enabled special categories. The default category is kept out of AllCategories, so it never
 * appears in EnabledCategories, but its events are appended to AllEvents. Reading DefaultCategory
 * throws when it was disabled in serialized data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Journeys.Events.Categories.Discontent;
using RALVALOR.Core.Models.Journeys.Events.Categories.Duration;
using RALVALOR.Core.Models.Journeys.Events.Categories.Fear;
using RALVALOR.Core.Models.Journeys.Events.Categories.ModifierEnabled;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Categories
{
    [Serializable]
    public class JourneyEventCategories
    {
        [SerializeField]
        private DefaultJourneyEventCategory defaultCategory = new DefaultJourneyEventCategory();
        
        [Header("Fear")]
        [SerializeField]
        private HighFearJourneyEventCategory highFear = new HighFearJourneyEventCategory();

        [SerializeField]
        private VeryHighFearJourneyEventCategory veryHighFear = new VeryHighFearJourneyEventCategory();


        [Header("Discontent")]
        [SerializeField]
        private HighDiscontentJourneyEventCategory highDiscontent = new HighDiscontentJourneyEventCategory();

        [SerializeField]
        private VeryHighDiscontentJourneyEventCategory veryHighDiscontent = new VeryHighDiscontentJourneyEventCategory();

        [Header("Duration")]
        [SerializeField]
        private LongJourneyJourneyEventCategory longJourney = new LongJourneyJourneyEventCategory();

        [Header("Modifiers")]
        [SerializeField]
        private SpecialRelicJourneyEventCategory specialRelic = new SpecialRelicJourneyEventCategory();

        public IJourneyEventCategory DefaultCategory
        {
            get
            {
                if (!defaultCategory.IsEnabled)
                {
                    throw new InvalidOperationException("Default category must be enabled");
                }

                return defaultCategory;
            }
        }

        /// <summary>
        /// Builds a new array on each read in a fixed order, which EnabledCategories keeps; the
        /// default category is left out.
        /// </summary>
        private IEnumerable<JourneyEventCategory> AllCategories => new JourneyEventCategory[]
        {
            highFear,
            veryHighFear,
            highDiscontent,
            veryHighDiscontent,
            longJourney,
            specialRelic
        };

        /// <summary>
        /// Returns a new list on each call, so changing it does not alter the stored categories.
        /// </summary>
        public IList<IJourneyEventCategory> EnabledCategories => AllCategories.Where(c => c.IsEnabled).Cast<IJourneyEventCategory>().ToList();

        /// <summary>
        /// Includes disabled categories and disabled events; since it reads DefaultCategory, it
        /// throws when the default category is disabled.
        /// </summary>
        public IEnumerable<IJourneyEventDefinition> AllEvents =>
            AllCategories.SelectMany(category => category.AllEvents).Concat(DefaultCategory.AllEvents);
    }
}
