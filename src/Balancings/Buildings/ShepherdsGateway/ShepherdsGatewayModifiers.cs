/*
 * Modifiers for the shepherds gateway: they tag the shared building modifiers with
 * BuildingType.ShepherdsGateway and hold a serialized task modifiers section that carries the same
 * building type.
 */
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.ShepherdsGateway
{
    [System.Serializable]
    public class ShepherdsGatewayModifiers : BuildingModifiers
    {
        [SerializeField] private ShepherdsGatewayTaskModifiers task = new();

        public ShepherdsGatewayTaskModifiers Task => task;

        public ShepherdsGatewayModifiers() : base(BuildingType.ShepherdsGateway)
        {
        }
    }
}
