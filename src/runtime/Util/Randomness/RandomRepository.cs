/*
 * Copies the random DTO between GameData and this single-item repository: Read stores data.random
 * here, and Write puts the stored one back.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Util.Randomness
{
    public class RandomRepository : SingleRepository<RandomDto>
    {
        public override void Read(GameData data)
        {
            Save(data.random);
        }

        public override void Write(GameData data)
        {
            data.random = FindOne().Value;
        }
    }
}
