/*
 * Stores decoration DTOs keyed by int id in save-game data. Read loads data.decorations and Write
 * replaces it with all stored DTOs. NextId is a plain property with no logic here.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.TileDecorations
{
    public class DecorationRepository : Repository<int, DecorationDto>, IDecorationRepository
    {
        public int NextId { get; set; }

        public override void Read(GameData data)
        {
            SaveAll(data.decorations);
        }

        public override void Write(GameData data)
        {
            data.decorations = FindAll().ToList();
        }
    }
}
