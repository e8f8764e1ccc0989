/*
 * Integer-keyed repository that also carries a settable next id starting at 1.
 */
namespace RALVALOR.Core.Persistence
{
    public abstract class IntKeyRepository<T> : Repository<int, T>, IIntKeyRepository<T> where T : class, IDto<int>, new()
    {
        public int NextId { get; set; } = 1;
    }
}
