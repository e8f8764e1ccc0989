/*
 * Event probabilities for one act, with one float per RegularEventCategory for each of four kinds:
 * negative, neutral, positive and disaster. IEventProbabilityBalancing.GetProbabilitiesForAct
 * returns them.
 */
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;


namespace RALVALOR.Core.Balancings.Messages.Events
{
    public interface IActSpecificEventProbabilities
    {
        float GetNegativeEventP(RegularEventCategory category);

        float GetNeutralEventP(RegularEventCategory category);

        float GetPositiveEventP(RegularEventCategory category);

        float GetDisasterEventP(RegularEventCategory category);
    }
}
