/*
 * Int-keyed repository; ids begin at StartingId, which is 1, and NextId is both readable and
 * settable.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Persistence
{
    public interface IIntKeyRepository
    {
        public const int StartingId = 1;
    }

    
    public interface IIntKeyRepository<T> : IIntKeyRepository, IRepository<int, T> where T : class, IDto<int>, new()
    {
        public int NextId { get; set; }
    }
}
