/*
 * Holds at most one entity in memory; Save replaces it and returns the same instance, and FindOne
 * wraps whatever is currently held.
 */
namespace RALVALOR.Core.Persistence
{
    public abstract class SingleRepository<T> : ISingleRepository<T> where T : class, IDto, new()
    {
        private T _data;

        public abstract void Read(GameData data);
        public abstract void Write(GameData data);

        public Util.Optional<T> FindOne() => _data;

        public T Save(T entity)
        {
            _data = entity;
            return entity;
        }
    }
}
