/*
 * Stores philosophical faction DTOs keyed by id and transfers them to and from the
 * philosophicalFactions list in GameData.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public class PhilosophicalFactionRepository : Repository<PhilosophicalFactionId, PhilosophicalFactionDto>, IPhilosophicalFactionRepository
    {
        /// <summary>
        /// Read loads from GameData into the repository. Write replaces the GameData list with a
        /// new list of all stored DTOs.
        /// </summary>
        public override void Read(GameData data)
        {
            SaveAll(data.philosophicalFactions);
        }

        public override void Write(GameData data)
        {
            data.philosophicalFactions = FindAll().ToList();
        }
    }
}
