/*
 * Repository for a single DTO: FindOne returns an Optional, and Save returns an entity.
 */
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Persistence
{
    public interface ISingleRepository<T> : IRepository where T : IDto, new()
    {
        public Optional<T> FindOne();
        public T Save(T entity);
    }
}
