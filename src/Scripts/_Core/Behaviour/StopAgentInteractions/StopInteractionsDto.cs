/*
 * Serializable snapshot of the stop-interactions state: its status, the round its active period
 * started and the cooldown ticks left. The parameterless constructor leaves the default field
 * values for the serializer, and the getters keep the stored values read-only.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.AgentBehaviour.StopAgentInteractions
{
    [Serializable]
    public class StopInteractionsDto : IDto
    {
        [SerializeField] private StopInteractionsStatus status;
        [SerializeField] private int lastActiveAtTick;
        [SerializeField] private int cooldownLeftInTicks;

        public StopInteractionsDto()
        {
        }

        public StopInteractionsDto(int lastActiveAtTick, int cooldownLeftInTicks, StopInteractionsStatus status)
        {
            this.lastActiveAtTick = lastActiveAtTick;
            this.cooldownLeftInTicks = cooldownLeftInTicks;
            this.status = status;
        }

        public int LastActiveAtTick => lastActiveAtTick;

        public int CooldownLeftInTicks => cooldownLeftInTicks;

        public StopInteractionsStatus Status => status;
    }
}
