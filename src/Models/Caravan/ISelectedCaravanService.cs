/*
 * Gives ISelectedService of ICaravan its own type, with no added members.
 */
namespace RALVALOR.Core.Models.Caravan
{
    public interface ISelectedCaravanService : ISelectedService<ICaravan>
    {
    }
}
