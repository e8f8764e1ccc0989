/*
 * Bridges save data and the single stored TickDto: Read stores data.tick in the repository, and
 * Write copies the stored DTO back into data.tick.
 */
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Time
{
    public class TickRepository: SingleRepository<TickDto>, ITickRepository
    {
        public override void Read(GameData data)
        {
            Save(data.tick);
        }

        public override void Write(GameData data)
        {
            data.tick = FindOne().Value;
        }
    }
}
