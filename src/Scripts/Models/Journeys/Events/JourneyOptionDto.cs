/*
 * Saves one option's state inside an event record: whether it was available, whether it was the
 * special kind, and its cost results wrapped in a costs-results DTO.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs;
using RALVALOR.Core.Persistence.Versioning;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events
{
    [Serializable]
    public class JourneyOptionDto
    {
        [SerializeField] private bool isAvailable;

        /// <summary>
        /// The attribute pairs this field with its earlier serialized name isBlue. The constructor
        /// parameter and the IsBlue getter still use that name and map directly onto isSpecial.
        /// </summary>
        [NameKeptForCompatibility("isBlue", VersionNumber.v0_37_0)]
        [SerializeField] private bool isSpecial;

        [SerializeField] private JourneyEventOptionCostsResultsDto costs;

        public JourneyOptionDto(
            bool isAvailable,
            bool isBlue,
            IEnumerable<IJourneyEventOptionCostResultDto> costs)
        {
            this.isAvailable = isAvailable;
            isSpecial = isBlue;
            this.costs = new JourneyEventOptionCostsResultsDto(costs);
        }

        public bool IsAvailable => isAvailable;
        public bool IsBlue => isSpecial;
        public IList<IJourneyEventOptionCostResultDto> Costs => costs.Dtos;
    }
}
