/*
 * Persisted service that lists philosophical factions and looks one up by philosophy type and
 * quadrant together.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public interface IPhilosophicalFactionService : IPersistenceService
    {
        IEnumerable<IPhilosophicalFaction> PhilosophicalFactions { get; }
        
        IPhilosophicalFaction GetFaction(PhilosophyType philosophyType, QuadrantId quadrantId);
    }
}
