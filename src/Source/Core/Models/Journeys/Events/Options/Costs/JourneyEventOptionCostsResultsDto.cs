/*
 * Saves a mixed collection of cost-result DTOs by sorting them into one serialized list per
 * concrete DTO type; GetTypeId maps a DTO to 0 or 1, and GetList maps that id to its list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs.LoseRandomJourneyItem;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs.Types;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs
{
    [Serializable]
    public class JourneyEventOptionCostsResultsDto : PolymorphicContainerDto<IJourneyEventOptionCostResultDto>
    {
        [SerializeField]
        private List<JourneyEventOptionResourcesCostResultDto> resources;
        [SerializeField]
        private List<LoseRandomJourneyItemCostResultDto> loseRandomJourneyItems;

        public JourneyEventOptionCostsResultsDto(IEnumerable<IJourneyEventOptionCostResultDto> dtos)
        {
            // Both lists exist before Save runs, so GetList returns a list, not null, for ids 0
            // and 1.
            resources = new List<JourneyEventOptionResourcesCostResultDto>();
            loseRandomJourneyItems = new List<LoseRandomJourneyItemCostResultDto>();

            Save(dtos);
        }

        /// <summary>
        /// Ids must match GetList, and any other DTO type throws ArgumentException, so a new cost
        /// DTO needs a field, an id here and an arm in GetList.
        /// </summary>
        protected override int GetTypeId(IJourneyEventOptionCostResultDto dto)
        {
            return dto switch
            {
                JourneyEventOptionResourcesCostResultDto => 0,
                LoseRandomJourneyItemCostResultDto => 1,
                _ => throw new ArgumentException()
            };
        }

        protected override IList GetList(int typeId)
        {
            return typeId switch
            {
                0 => resources,
                1 => loseRandomJourneyItems,
                _ => throw new ArgumentException()
            };
        }
    }
}
