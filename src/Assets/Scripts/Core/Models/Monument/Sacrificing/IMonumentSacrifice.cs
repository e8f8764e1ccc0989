/*
 * A tickable sacrifice sequence whose state is tracked by MonumentSacrificeState. It exposes steps
 * to pick a random victim, take the victim to the altar and start the sacrifice, and raises events
 * for a chosen victim, a started sacrifice and a completed one. Loading from a DTO needs
 * agentResolver to turn integer ids back into Agent objects.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Monument.Sacrificing
{
    public delegate void VictimChosenHandler();
    public delegate void SacrificeStartedHandler();
    public delegate void VictimSacrificedHandler();

    public interface IMonumentSacrifice : ITickable
    {
        event VictimChosenHandler OnVictimChosen;
        event SacrificeStartedHandler OnSacrificeStarted;
        event VictimSacrificedHandler OnVictimSacrificed;
        
        MonumentSacrificeState State { get; }
        bool IsVictim(int agentId);
        void PickRandomVictim();
        void TakeVictimToAltar();
        void StartSacrifice();
        Agent Victim { get; }

        MonumentSacrificeDto ToDto();
        void InitializeFromDto(MonumentSacrificeDto dto, Func<int, Agent> agentResolver);
    }
}
