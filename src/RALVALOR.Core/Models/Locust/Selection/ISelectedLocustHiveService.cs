/*
 * Selection service for locust hives, adding nothing to the generic selection interface.
 */
using RALVALOR.Core.Models.Locust.Hives;

namespace RALVALOR.Core.Models.Locust.Selection
{
    public interface ISelectedLocustHiveService : ISelectedService<ILocustHive>
    {
    }
}
