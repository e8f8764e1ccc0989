/*
 * Names the weather DTO repository on the single repository interface, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Weather
{
    public interface IWeatherRepository : ISingleRepository<WeatherDto>
    {
    }
}
