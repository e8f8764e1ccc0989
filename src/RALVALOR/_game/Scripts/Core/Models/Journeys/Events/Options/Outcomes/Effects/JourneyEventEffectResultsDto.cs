/*
 * Packs a mixed sequence of journey event effect result DTOs into one serializable object by
 * sorting each item into a list typed to its concrete class, because Unity's field serializer
 * stores concrete element types rather than interface ones. The constructor creates every list and
 * then passes the input to the base class's Save, which uses GetTypeId to pick a number for each
 * item and GetList to find the list for that number. The two switches form one table and must stay
 * in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeDiscontent;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeFear;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeTravelTimeToNextSector;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ExplorerJoins;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetJourneyItem;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetResources;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.LoseResources;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.Needs;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.RandomExplorersDie;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Persistence.Versioning;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    [Serializable]
    public class JourneyEventEffectResultsDto : PolymorphicContainerDto<IJourneyEventEffectResultDto>
    {
        [SerializeField] private List<GetJourneyItemEffectResultDto> getJourneyItems;
        [SerializeField] private List<GetResourcesEffectResultDto> getResources;
        [SerializeField] private List<LoseResourcesEffectResultDto> loseResources;
        /// <summary>
        /// Holds ChangeNeedEffectResultDto items in both directions, satisfy and dissatisfy alike.
        /// </summary>
        [SerializeField] private List<ChangeNeedEffectResultDto> satisfyNeeds;
        [NameKeptForCompatibility("randomExplorersDies", VersionNumber.v0_37_0)] [SerializeField]
        private List<RandomExplorersDieEffectResultDto> randomExplorerDies;

        [SerializeField] private List<ChangeDiscontentEffectResultDto> changeDiscontents;
        [SerializeField] private List<ChangeFearEffectResultDto> changeFears;
        [SerializeField] private List<ChangeTravelTimeToNextSectorEffectResultDto> changeTravelTimeToNextSectors;
        [SerializeField] private List<ExplorerJoinsResultDto> explorerJoins;
        
        public JourneyEventEffectResultsDto(IEnumerable<IJourneyEventEffectResultDto> dtos)
        {
            getJourneyItems = new List<GetJourneyItemEffectResultDto>();
            getResources = new List<GetResourcesEffectResultDto>();
            loseResources = new List<LoseResourcesEffectResultDto>();
            satisfyNeeds = new List<ChangeNeedEffectResultDto>();
            randomExplorerDies = new List<RandomExplorersDieEffectResultDto>();
            changeDiscontents = new List<ChangeDiscontentEffectResultDto>();
            changeFears = new List<ChangeFearEffectResultDto>();
            changeTravelTimeToNextSectors = new List<ChangeTravelTimeToNextSectorEffectResultDto>();
            explorerJoins = new List<ExplorerJoinsResultDto>();
            // Every list is created before Save runs, so GetList never gives Save a null list.
            Save(dtos);
        }

        /// <summary>
        /// Maps a DTO's runtime type to the number that GetList reads; for example, a
        /// ChangeFearEffectResultDto gives 7. A type with no case throws ArgumentException, so a
        /// new result DTO needs a case here, a matching case in GetList and its own list field.
        /// </summary>
        protected override int GetTypeId(IJourneyEventEffectResultDto dto)
        {
            // The numbers need not be contiguous: 4 has no case in this switch or in GetList.
            return dto switch
            {
                GetJourneyItemEffectResultDto => 0,
                GetResourcesEffectResultDto => 1,
                LoseResourcesEffectResultDto => 2,
                ChangeNeedEffectResultDto => 3,
                RandomExplorersDieEffectResultDto => 5,
                ChangeDiscontentEffectResultDto => 6,
                ChangeFearEffectResultDto => 7,
                ChangeTravelTimeToNextSectorEffectResultDto => 8,
                ExplorerJoinsResultDto => 9,

                _ => throw new ArgumentException()
            };
        }

        /// <summary>
        /// Returns the field list for a number from GetTypeId; for example, 7 gives changeFears.
        /// Any other number, 4 included, throws ArgumentException.
        /// </summary>
        protected override IList GetList(int typeId)
        {
            return typeId switch
            {
                0 => getJourneyItems,
                1 => getResources,
                2 => loseResources,
                3 => satisfyNeeds,
                5 => randomExplorerDies,
                6 => changeDiscontents,
                7 => changeFears,
                8 => changeTravelTimeToNextSectors,
                9 => explorerJoins,

                _ => throw new ArgumentException()
            };
        }
    }
}
