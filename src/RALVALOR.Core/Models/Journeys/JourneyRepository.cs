/*
 * Loads and saves journey DTOs and the next journey id in the game data. Read restores the id
 * counter and then stores every saved journey. Write copies the counter and all journeys back.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Journeys
{
    public class JourneyRepository : IntKeyRepository<JourneyDto>, IJourneyRepository
    {
        public override void Read(GameData data)
        {
            NextId = data.nextJourneyId;
            SaveAll(data.journeys);
        }

        public override void Write(GameData data)
        {
            data.nextJourneyId = NextId;
            data.journeys = FindAll().ToList();
        }
    }
}
