/*
 * Stores quadrant DTOs by QuadrantId, loading them from the GameData quadrants list and writing
 * them back to it.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Quadrants
{
    public class QuadrantRepository : Repository<QuadrantId, QuadrantDto>, IQuadrantRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.quadrants);
        }

        public override void Write(GameData data)
        {
            data.quadrants = FindAll().ToList();
        }
    }
}
