/*
 * Copies tile DTOs from the saved game data into this repository and back again.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tiles
{
    public class TileRepository : Repository<int[], TileDto>, ITileRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.tiles);
        }

        public override void Write(GameData data)
        {
            // Replaces the game data's tile list with a new list of every DTO currently stored.
            data.tiles = FindAll().ToList();
        }
    }
}
