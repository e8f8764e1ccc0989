/*
 * Base for in-memory keyed stores: entities sit in a dictionary keyed by their Id, and subclasses
 * copy them to and from GameData through Read and Write.
 */
using System.Collections.Generic;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Persistence
{
    public abstract class Repository<TKey, T> : IRepository<TKey, T> where T : class, IDto<TKey>, new()
    {
        private readonly IDictionary<TKey, T> _data = new Dictionary<TKey, T>();

        public abstract void Read(GameData data);
        public abstract void Write(GameData data);

        public bool HasAny() => _data.Count > 0;

        public ICollection<T> FindAll()
        {
            // Returns the dictionary's live value collection, so later Save or Remove calls show
            // up in it, and changing the store while enumerating it throws.
            return _data.Values;
        }

        public Optional<T> FindById(TKey key)
        {
            return _data.TryGetValue(key, out var t) ? t : Optional.Empty<T>();
        }

        public void Save(T entity)
        {
            // Indexer assignment means a second entity with the same Id replaces the first instead
            // of throwing.
            _data[entity.Id] = entity;
        }

        public void SaveAll(IEnumerable<T> entities)
        {
            entities.ForEach(Save);
        }

        public void Remove(TKey key)
        {
            _data.Remove(key);
        }

        public void RemoveAll()
        {
            _data.Clear();
        }
    }
}
