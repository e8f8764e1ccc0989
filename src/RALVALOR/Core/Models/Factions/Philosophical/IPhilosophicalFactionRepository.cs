/*
 * Repository over the philosophical faction id and its DTO, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public interface IPhilosophicalFactionRepository : IRepository<PhilosophicalFactionId, PhilosophicalFactionDto>
    {
    }
}
