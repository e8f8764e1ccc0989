/*
 * Keyed DTO repository for listing, finding, saving and removing entities; FindById returns an
 * Optional, so a missing key needs no null.
 */
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Persistence
{
    public interface IRepository<in TKey, T> : IRepository where T : IDto<TKey>, new()
    {
        public bool HasAny();
        public ICollection<T> FindAll();
        public Optional<T> FindById(TKey key);
        public void Save(T entity);
        public void SaveAll(IEnumerable<T> entities);
        public void Remove(TKey key);
        public void RemoveAll();
    }
}
