/*
 * Keeps inner conflict DTOs keyed by conflict type and moves them into and out of the game save
 * data.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.InnerConflict.Definitions
{
    public class InnerConflictRepository : Repository<InnerConflictType, InnerConflictDto>, IInnerConflictRepository
    {
        public override void Read(GameData data)
        {
            // Read fills the repository from loaded data. Write replaces the saved list with every
            // entry currently stored.
            SaveAll(data.innerConflicts);
        }

        public override void Write(GameData data)
        {
            data.innerConflicts = FindAll().ToList();
        }
    }
}
