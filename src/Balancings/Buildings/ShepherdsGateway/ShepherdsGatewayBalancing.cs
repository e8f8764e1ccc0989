/*
 * Balancing for the shepherds gateway building, adding an empty task section plus two tick
 * durations: by default 120 ticks for going to the shepherd and 480 ticks of cooldown.
 */
using NaughtyAttributes;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.ShepherdsGateway
{
    [System.Serializable]
    public class ShepherdsGatewayBalancing : BuildingBalancing
    {
        [SerializeField] private ShepherdsGatewayTaskBalancing task = new();

        public ShepherdsGatewayTaskBalancing Task => task;
        
        [Header("Shepherds Gateway")]
        [SerializeField] private int goingToShepherdTimeInTicks = 120;
        public int GoingToShepherdTimeInTicks => goingToShepherdTimeInTicks;
        
        [SerializeField] private int cooldownDurationInTicks = 480;
        public int CooldownDurationInTicks => cooldownDurationInTicks;
    }
}
