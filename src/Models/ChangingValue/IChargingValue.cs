/*
 * A tickable float value bounded by integer minimum and maximum values. It exposes a Change amount
 * and a ChangeEveryNthRound interval, and raises events when either bound is reached.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.ChangingValue
{
    public delegate void ChargingValueMaximumReachedHandler();
    public delegate void ChargingValueMinimumReachedHandler();

    public interface IChargingValue : ITickable
    {
        event ChargingValueMaximumReachedHandler OnMaximumReached;
        event ChargingValueMinimumReachedHandler OnMinimumReached;

        float Value { get; set; }
        float Change { get; }

        int MinValue { get; }
        int MaxValue { get; }
        int ChangeEveryNthRound { get; }

        /// <summary>
        /// triggerEvent defaults to false when the argument is omitted.
        /// </summary>
        void SetValueToMin(bool triggerEvent = false);
        void SetValueToMax(bool triggerEvent = false);
    }
}
