/*
 * Records a resolved journey event for saving: the event id, the explorers involved, the chosen
 * option and outcome indices, each option's availability and costs, the chosen outcome's effect
 * results, the continue-or-return status and the stat changes. The constructor turns every
 * sequence into a list, so the DTO holds its own snapshot. The getters return those lists without
 * copying. Older saves kept a single random explorer, and RandomExplorerIds reads from either
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using RALVALOR.Core.Persistence.Versioning;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events
{
    [Serializable]
    public class JourneyEventDto
    {
        [SerializeField] private JourneyEventId id;

        [SerializeField] private int chosenOptionIndex;
        [SerializeField] private int chosenOptionOutcomeIndex;
        [SerializeField] private List<JourneyOptionDto> options;

        [SerializeField] private List<int> explorerIds;
        /// <summary>
        /// A single random explorer id from saves written before randomExplorerIds existed.
        /// RandomExplorerIds reads it only as a fallback.
        /// </summary>
        [SerializeField] private int randomExplorerId;
        /// <summary>
        /// Marked with the version that introduced it. In older saves this list comes back null or
        /// empty, and RandomExplorerIds handles both cases.
        /// </summary>
        [IntroducedIn(VersionNumber.v0_37_0)]
        [SerializeField] private List<int> randomExplorerIds;

        [SerializeField] private JourneyEventEffectResultsDto chosenOptionOutcomeEffectResults;

        [SerializeField] private JourneyEventContinueOrReturnStatus continueOrReturnStatus;
        [SerializeField] private JourneyStatsChangesDto statsChanges;

        public JourneyEventDto(
            JourneyEventId id,
            IEnumerable<int> explorerIds,
            IEnumerable<int> randomExplorerIds,
            int chosenOptionIndex,
            int chosenOptionOutcomeIndex,
            IEnumerable<JourneyOptionDto> options,
            IEnumerable<IJourneyEventEffectResultDto> chosenOptionOutcomeEffects,
            JourneyEventContinueOrReturnStatus continueOrReturnStatus,
            JourneyStatsChangesDto statsChanges)
        {
            this.id = id;
            this.explorerIds = explorerIds.ToList();
            this.randomExplorerIds = randomExplorerIds.ToList();
            this.chosenOptionIndex = chosenOptionIndex;
            this.chosenOptionOutcomeIndex = chosenOptionOutcomeIndex;
            this.options = options.ToList();
            // Effect results are wrapped in a results DTO rather than stored as a plain list.
            // ChosenOptionOutcomeEffectResults reads them back through its Dtos.
            this.chosenOptionOutcomeEffectResults = new JourneyEventEffectResultsDto(chosenOptionOutcomeEffects);
            this.continueOrReturnStatus = continueOrReturnStatus;
            this.statsChanges = statsChanges;
        }

        public JourneyEventId Id => id;
        public int ChosenOptionIndex => chosenOptionIndex;
        public int ChosenOptionOutcomeIndex => chosenOptionOutcomeIndex;
        public List<JourneyOptionDto> Options => options;
        public List<int> ExplorerIds => explorerIds;
        /// <summary>
        /// Example: a legacy save with randomExplorerId 7 and no list yields [7], and a newer save
        /// with [3, 5] yields [3, 5]. An empty list also falls back to the single id. The fallback
        /// list is built fresh on each call, so changes made to it are not stored.
        /// </summary>
        public List<int> RandomExplorerIds => randomExplorerIds is {Count: > 0} ? randomExplorerIds : new List<int> {randomExplorerId};
        public IList<IJourneyEventEffectResultDto> ChosenOptionOutcomeEffectResults => chosenOptionOutcomeEffectResults.Dtos;

        public JourneyEventContinueOrReturnStatus ContinueOrReturnStatus => continueOrReturnStatus;
        public JourneyStatsChangesDto StatsChanges => statsChanges;
    }
}
