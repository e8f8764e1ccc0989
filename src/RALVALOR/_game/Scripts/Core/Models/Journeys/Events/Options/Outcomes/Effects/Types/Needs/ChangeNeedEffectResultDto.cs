/*
 * Serializable snapshot of a need change as a direction, a need and an unsigned amount; ToModel
 * rebuilds the result, and JourneyEventEffectResultsDto files these in its satisfyNeeds list
 * whatever the direction.
 */
using System;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.Needs
{
    [Serializable]
    public class ChangeNeedEffectResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField] private ChangeNeedType type;
        [SerializeField] private NeedType needType;
        [SerializeField] private int amount;

        public ChangeNeedEffectResultDto(ChangeNeedType type, NeedType needType, int amount)
        {
            this.type = type;
            this.needType = needType;
            this.amount = amount;
            
        }
        
        public ChangeNeedType Type => type;
        public NeedType NeedType => needType;
        public int Amount => amount;

        public IJourneyEventEffectResult ToModel()
        {
            return new ChangeNeedEffectResult(type, needType,amount);
        }
    }
}
