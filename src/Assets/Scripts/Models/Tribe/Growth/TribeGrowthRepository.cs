/*
 * Copies tribe growth between GameData and the single-item repository: Read stores
 * data.tribeGrowth, and Write puts the stored DTO back into data.tribeGrowth.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Growth
{
    public class TribeGrowthRepository : SingleRepository<TribeGrowthDto>, ITribeGrowthRepository
    {
        public override void Read(GameData data)
        {
            Save(data.tribeGrowth);
        }

        public override void Write(GameData data)
        {
            data.tribeGrowth = FindOne().Value;
        }
    }
}
