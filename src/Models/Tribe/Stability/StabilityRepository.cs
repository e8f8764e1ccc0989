/*
 * Moves the stability DTO between GameData and this single-entry store: Read saves data.stability,
 * and Write copies it back.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Stability
{
    public class StabilityRepository : SingleRepository<StabilityDto>, IStabilityRepository
    {
        public override void Read(GameData data)
        {
            Save(data.stability);
        }

        public override void Write(GameData data)
        {
            data.stability = FindOne().Value;
        }
    }
}
