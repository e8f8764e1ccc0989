/*
 * Saves and loads persisted state, taking no arguments and returning nothing.
 */
namespace RALVALOR.Core.Persistence
{
    public interface IPersistenceService
    {
        void Save();
        void Load();
    }
}
