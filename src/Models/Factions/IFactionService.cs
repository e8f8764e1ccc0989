/*
 * Tickable, persisted service that lists all factions, looks one up by FactionType, and checks
 * whether an agent may join a given type.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Factions
{
    public interface IFactionService : ITickable, IPersistenceService
    {
        IEnumerable<IFaction> Factions { get; }
        IFaction GetFaction(FactionType factionType);
        
        bool CanJoinFaction(Agent agent, FactionType factionType);
    }
}
