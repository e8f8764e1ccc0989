/*
 * Single-slot weather repository: Read stores the game data's weather DTO as the saved entry, and
 * Write copies that entry back into the game data.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Weather
{
    public class WeatherRepository : SingleRepository<WeatherDto>, IWeatherRepository
    {
        public override void Read(GameData data)
        {
            Save(data.weather);
        }

        public override void Write(GameData data)
        {
            data.weather = FindOne().Value;
        }
    }
}
