/*
 * Holds one adjustable journey-state switch: whether special relic events are shown. It is false
 * by default and passes through a BoolModifications tied to JourneyShowSpecialRelicEvents on every
 * read. Its trend is Neutral, while the other modifiers mark a good direction.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Journeys
{
    [Serializable]
    public class JourneyStateModifiers
    {
        [SerializeField] private bool showSpecialRelicEvents;

        [Enabling(ModificationEffectTrend.Neutral)]
        public bool ShowSpecialRelicEvents => ShowSpecialRelicEventsModifications.Calculate(showSpecialRelicEvents);

        /// <summary>
        /// Bound by attribute type, property name and lambda, matching the pattern of the
        /// single-property modifications used by the journey stat modifiers.
        /// </summary>
        public IBoolModifications ShowSpecialRelicEventsModifications { get; } =
            new BoolModifications<JourneyStateModifiers>(TribeAttributeType.JourneyShowSpecialRelicEvents, nameof(ShowSpecialRelicEvents),
                m => m.ShowSpecialRelicEvents);
    }
}
