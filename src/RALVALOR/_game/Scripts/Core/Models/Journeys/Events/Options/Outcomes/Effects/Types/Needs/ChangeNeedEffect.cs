/*
 * Copies the configured direction, need and amount into a result without any randomness; the
 * journey event argument is not used.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.Needs
{
    [Serializable]
    [SRName("ChangeNeed")]
    public class ChangeNeedEffect : IJourneyEventEffectDefinition
    {
        [SerializeField] private ChangeNeedType type;
        [SerializeField] private NeedType need;
        [SerializeField] private int amount;

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
            return new ChangeNeedEffectResult(type, need, amount);
        }
    }
}
