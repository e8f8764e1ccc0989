/*
 * Stores the single map shape DTO: Read takes it from the game data, Write puts the stored one
 * back.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Maps
{
    public class MapShapeRepository : SingleRepository<MapShapeDto>, IMapShapeRepository
    {
        public override void Read(GameData data) => Save(data.mapShape);

        public override void Write(GameData data) => data.mapShape = FindOne().Value;
    }
}
