/*
 * Contract for a gateway action that can be started and stopped on demand. It reports one of three
 * states, exposes an integer cooldown with its own change event, and gates starting through
 * CanStart.
 */
using RALVALOR.Core.Balancings.Buildings;

namespace RALVALOR.Core.Models.Buildings
{
    public delegate void ShepherdsGatewayStatusChangedHandler(ShepherdsGatewayStatus status);

    public delegate void ShepherdsGatewayFinishedHandler();

    public delegate void ShepherdsGatewayCooldownChangedHandler();

    /// <summary>
    /// These are the only three states that OnStatusChanged can pass.
    /// </summary>
    public enum ShepherdsGatewayStatus
    {
        Ready, InProgress, Cooldown
    }

    public interface IShepherdsGateway
    {
        event ShepherdsGatewayStatusChangedHandler OnStatusChanged;
        /// <summary>
        /// Separate from OnStatusChanged and carries no arguments, so handlers must query Status
        /// themselves.
        /// </summary>
        event ShepherdsGatewayFinishedHandler OnFinished;
        event ShepherdsGatewayCooldownChangedHandler OnCooldownChanged;
        int Cooldown { get; }
        bool CanStart { get; }
        ShepherdsGatewayStatus Status { get; }

        void StartGoingToTheShepherd();
        void StopGoingToTheShepherd();
    }
}
