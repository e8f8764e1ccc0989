/*
 * Event probability tuning: common and rare base values, a rare increase and its maximum, and
 * reset values for common and rare. GetProbabilitiesForAct picks the category table by act and by
 * a disaster flag.
 */
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;


namespace RALVALOR.Core.Balancings.Messages.Events
{
    public interface IEventProbabilityBalancing
    {
        float CommonEventP { get; }

        float RareEventP { get; }

        float RareEventPIncrease { get; }

        float MaxRareEventP { get; }

        float CommonEventResetP { get; }

        float RareEventResetP { get; }

        IActSpecificEventProbabilities GetProbabilitiesForAct(ActId act, bool isDisaster);
    }
}
