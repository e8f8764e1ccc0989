/*
 * Moves the riot DTO between the shared GameData object and this single-entry store: Read saves
 * data.tribeRiot, and Write copies the entry back.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Riot
{
    public class TribeRiotRepository : SingleRepository<TribeRiotDto>, ITribeRiotRepository
    {
        public override void Read(GameData data)
        {
            Save(data.tribeRiot);
        }

        public override void Write(GameData data)
        {
            data.tribeRiot = FindOne().Value;
        }

    }
}
