/*
 * Task modifiers for the shepherds gateway, which only pass their building type to the shared task
 * modifiers base.
 */
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.ShepherdsGateway
{
    [System.Serializable]
    public class ShepherdsGatewayTaskModifiers : TaskModifiers
    {
        public ShepherdsGatewayTaskModifiers() : base(BuildingType.ShepherdsGateway)
        {
        }
    }
}
