/*
 * Creates an explorer-joins result that holds no agent yet; which agent joins is decided only when
 * the result's Apply runs.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ExplorerJoins
{
    [Serializable]
    [SRName("ExplorerJoins")]
    public class ExplorerJoinsEffect : IJourneyEventEffectDefinition
    {

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
            return new ExplorerJoinsEffectResult();
        }
    }
}
